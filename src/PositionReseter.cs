/*
 * Pauses the game and offers a rewarded video when the player enters this trigger. Entering starts
 * a 1.5 second wait that freezes time and shows the panel. WatchVideo passes the ResetPosition
 * reward to RewardedVideo. ResetPos and NO both stop any pending wait and restore time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PositionReseter : MonoBehaviour
{
    public GameObject WatchVideoPanel;
    public GameObject Player, Pos;
    /// <summary>
    /// Each Awake overwrites this, so with several reseters it points at the last one woken.
    /// </summary>
    public static PositionReseter Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start ()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update ()
    {
        
    }

    public void WatchVideo ()
    {
        RewardedVideo.Instance.SetRewardId((int)RewardedVideo.Rewards.ResetPosition);
        RewardedVideo.Instance.WatchVideo();
    }

    public void ResetPos()
    {
        // A wait still pending from another entry would freeze the game again.
        StopAllCoroutines();
        Time.timeScale = 1f;
        Player.transform.position = Pos.transform.position;
        Player.transform.rotation = Pos.transform.rotation;
        WatchVideoPanel.SetActive(false);
    }

    IEnumerator StopToRSPos ()
    {
        yield return new WaitForSeconds(1.5f);
        Time.timeScale = 0f;
        WatchVideoPanel.SetActive(true);
    }

    public void NO ()
    {
        WatchVideoPanel.SetActive(false);
        StopAllCoroutines();
        Time.timeScale = 1f;
    }

    void OnTriggerEnter (Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            StartCoroutine(StopToRSPos());
        }
    }
}
