/*
 * Whenever this object is enabled, hides every lock marker and the reward panel, then shows the
 * marker for the first level button that is not interactable. Instance holds the most recently
 * awakened copy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SnowLevels : MonoBehaviour
{
 public List<GameObject> Lokd_Btns;
    public List<Button> Lvl_Btns;
    public GameObject RwPanel;
    public static SnowLevels Instance;

    void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {
        ActiateLock();
    }
    void Start()
    {
       
    }

    void Update()
    {
        
    }

    public void ActiateLock()
    {
        try
        {
            for (int i = 0; i < Lokd_Btns.Count; i++)
            {
                Lokd_Btns[i].SetActive(false);
            }
            for (int i = 0; i < Lvl_Btns.Count; i++)
            {
                // Lokd_Btns[i] is paired with Lvl_Btns[i], and break stops at the first locked
                // level, so at most one marker shows.
                if (!Lvl_Btns[i].interactable)
                {
                    Lokd_Btns[i].SetActive(true);
                    break;
                }
            }
            // If an earlier step throws, the empty catch skips this line and the panel stays as it
            // was.
            RwPanel.SetActive(false);
        }
        catch
        {
        }
    }
}
