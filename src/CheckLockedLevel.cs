/*
 * Each time the object is enabled, it hides every lock marker, shows the one paired with the first
 * non-interactable level button, then hides the reward panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckLockedLevel : MonoBehaviour
{
    public List<GameObject> Lokd_Btns;
    public List<Button> Lvl_Btns;
    public GameObject RwPanel;
    /// <summary>
    /// Awake overwrites this, so it refers to the most recently awakened instance.
    /// </summary>
    public static CheckLockedLevel Instance;

    private void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        ActiateLock();

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActiateLock()
    {
        // Any exception is swallowed, which skips the remaining steps, including hiding RwPanel.
        try
        {
            for (int i = 0; i < Lokd_Btns.Count; i++)
            {
                Lokd_Btns[i].SetActive(false);
            }
            for (int i = 0; i < Lvl_Btns.Count; i++)
            {
                // With buttons 0–2 interactable and 3 not, marker 3 shows and the loop stops.
                if (Lvl_Btns[i].interactable == false)
                {
                    Lokd_Btns[i].SetActive(true);
                    break;
                }
            }
            RwPanel.SetActive(false);
        }
        catch
        {

        }
    }
}
