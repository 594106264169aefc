/*
 * This intro overlay hides itself and reveals JS and Controls. When the saved LevelNo is above 1,
 * Awake does this at once. Otherwise, the first tap read through CF2Input schedules TurnOff after
 * val seconds, which also shows JS_Text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ControlFreak2;

public class deactivate : MonoBehaviour
{

    public float val;
    public GameObject JS;
    public GameObject Controls;
    /// <summary>
    /// This flag lets only the first tap count, so TurnOff is scheduled at most once.
    /// </summary>
    bool isTouched;
    public GameObject JS_Text;

    void Awake()
    {
        isTouched=false;
        if(PlayerPrefs.GetInt("LevelNo") > 1)
        {
            JS.SetActive(true);
            Controls.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

 

    // Update is called once per frame
    void Update()
    {
            if(CF2Input.GetMouseButtonDown(0) && !isTouched)
            {
            if(PlayerPrefs.GetInt("LevelNo") > 1)
            {
                isTouched=true;
            }
            else
            {
                isTouched=true;
                // TurnOff is called by name, so renaming that method breaks this delay.
                Invoke("TurnOff",val);
            }
            
            }
        
    }

        void TurnOff()
        {
            JS.SetActive(true);
            Controls.SetActive(true);
            JS_Text.SetActive(true);
            this.gameObject.SetActive(false);
        }

 }
