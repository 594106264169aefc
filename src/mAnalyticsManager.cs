/*
 * Flags the first run through a PlayerPrefs key, exposes itself as a static instance, and logs
 * each comma-separated name passed to GameDesignButtonClick.
 */
using UnityEngine;

public class mAnalyticsManager : MonoBehaviour
{
	public static mAnalyticsManager instance;
	private bool isFTUE;

	void Start()
	{
        // Set in Start, not Awake, so calls from other objects' Awake find it still null.
        instance = this;

        // The key is written on the first run, so isFTUE is true only for the session that first
        // saw it missing.
        if (PlayerPrefs.GetInt("FTUE", 0) != 1)
		{
			PlayerPrefs.SetInt("FTUE", 1);
			isFTUE = true;
		}
		else
		{
			isFTUE = false;
		}
	}
    #region GamePlayRegion
    public void GameplayStarted()
	{
	}

	public void GameplayFailed()
	{
	}

	public void GameplayCompleted()
	{
	}
    #endregion

    #region DesignEventsRegion
	public void GameDesignScreensOpenEvent(string eventName)
	{
	}
	public void GameDesignScreenCloseEvent(string eventName)
	{
	}

	public void GameDesignButtonClick(string eventName)
	{
        // With StringSplitOptions.None, empty parts are kept: "a,,b" gives three entries, the
        // middle one empty.
        string[] names = eventName.Split(new string[] { "," }, System.StringSplitOptions.None);
        for (int i = 0; i < names.Length; i++)
        {
            Debug.Log("=======mAnalyticsManager======> " + names[i]);
        }
    }
    #endregion
}
