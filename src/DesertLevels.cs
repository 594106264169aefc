/*
 * Each time this menu is enabled, it hides every entry in Lokd_Btns and then shows the single
 * entry whose index matches the first non-interactable button in Lvl_Btns. It also hides RwPanel,
 * and the static Instance holds the latest instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DesertLevels : MonoBehaviour
{

    public List<GameObject> Lokd_Btns;

    public List<Button> Lvl_Btns;

    public GameObject RwPanel;

    public static DesertLevels Instance;

    void Awake()
    {
        Instance = this;
    }
    void OnEnable() {

        ActiateLock();
        
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ActiateLock()
    {

        // Any exception, such as Lokd_Btns having fewer entries than Lvl_Btns, is silently caught
        // and skips the remaining steps, including hiding RwPanel.
        try
        {
                        for (int i = 0; i < Lokd_Btns.Count; i++)
                        {
                            Lokd_Btns[i].SetActive(false);
                        }

                        for (int i = 0; i < Lvl_Btns.Count; i++)
                        {
                            if (!Lvl_Btns[i].interactable)
                            {
                                Lokd_Btns[i].SetActive(true);
                                // With buttons 0–2 interactable and 3–4 not, only Lokd_Btns[3] is
                                // shown.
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
