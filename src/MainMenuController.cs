/*
 * Runs the main menu: it starts the background music, clears a leftover pause flag and, in Start,
 * hides a fixed set of menu and unlock buttons found by name or path under the scene's "Canvas".
 * It also deletes one level-selection panel and moves the Sound control to the Store button's
 * position, with Music taking Sound's old place. When a rewarded video is unavailable, the
 * watch-video panel is replaced by a notice. When medals are earned, the "Medals" count goes up by
 * one, the label refreshes and the exit panel opens.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
	public  GameObject			mainPanel;
	public GameObject			settingsPanel;
	public GameObject			exitPanel;
	
	public AudioClip			bgMusic;

	public GameObject 			removeAdsBtn;
	public GameObject 			levelSelectionPanel;
	public GameObject 			watchVideoPanel;
	public GameObject 			videoNotAvailablePanel;
	public GameObject 			characterSelectionPanel;
	public GameObject 			fadeScreen;

	public Text medalText;


	/// <summary>
	/// Subscriptions are paired with removals in OnDisable, so a disabled menu stops reacting to
	/// video and medal events.
	/// </summary>
	void OnEnable()
	{
		RewardedVideo.OnVideoNotAvailable += VideoNotAvailable;
		EventManager.OnEarnMedals += EarnMedals;
		Analytics_Handler.Instance.m_MyEvents.Invoke(2);
	}

	void OnDisable()
	{
		RewardedVideo.OnVideoNotAvailable -= VideoNotAvailable;
		EventManager.OnEarnMedals -= EarnMedals;
		Analytics_Handler.Instance.m_MyEvents.Invoke(3);
	}


	// Use this for initialization
	void Start ()
	{
		Debug.Log("MainMenuController==============>" + Application.loadedLevelName + "    "+Application.levelCount+"    "+ Application.loadedLevel);
		SoundManager.Instance.PlayMusic (bgMusic);
		
		// Clears a pause flag that may still be set when this scene starts.
		if(GameConstants.Paused)
			GameConstants.Paused = false;

		// set not visible stuff
		gameObject.transform.Find("MoreApps").gameObject.SetActive(false);
		gameObject.transform.Find("Restore").gameObject.SetActive(false);
		gameObject.transform.Find("RemoveAds").gameObject.SetActive(false);
		gameObject.transform.Find("Achievement").gameObject.SetActive(false);
		gameObject.transform.Find("LeaderBoard").gameObject.SetActive(false);
		gameObject.transform.Find("PrivacyPolicy").gameObject.SetActive(false);

		// Once the neighbouring buttons are hidden, Play is moved to the anchor point of its
		// RectTransform.
		gameObject.transform.Find("Play").GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

		// Every lookup below depends on these exact object names and paths. If one is renamed,
		// Find returns null and the next call throws.
		var canvas = GameObject.Find("Canvas");
		
		// hide unlock buttons
		canvas.transform.FindChild("SelectionScreen/ModeSelection/UnLockFullGame").gameObject.SetActive(false);
		canvas.transform.FindChild("SelectionScreen/GameSettings/AllPanels/AnimationsPanel/UnlockNextAnimation").gameObject.SetActive(false);
		canvas.transform.FindChild("SelectionScreen/GameSettings/AllPanels/AnimationsPanel/Unlockallanimations").gameObject.SetActive(false);
		canvas.transform.FindChild("SelectionScreen/MissionSelection/UnLockFullGame (1)").gameObject.SetActive(false);
		canvas.transform.FindChild("SelectionScreen/LevelSelection/UnLockFullGame (2)").gameObject.SetActive(false);
		canvas.transform.FindChild("SelectionScreen/LevelSelection/Snow/UnlockAllLevels").gameObject.SetActive(false);
		canvas.transform.FindChild("SelectionScreen/LevelSelection/Forest/UnlockAllLevel").gameObject.SetActive(false);
		canvas.transform.FindChild("SelectionScreen/LevelSelection/Desert/UnlockAllLevels").gameObject.SetActive(false);

		// Destroyed rather than hidden, so nothing can re-enable this panel later in the scene.
		Destroy (canvas.transform.FindChild("SelectionScreen/LevelSelection/Panel").gameObject);
		canvas.transform.FindChild("SelectionScreen/GameSettings/Store").gameObject.SetActive(false);
		// Sound's position is saved first because the next line overwrites it with Store's. Store
		// is already hidden, but its position can still be read.
		Vector3 sound = canvas.transform.FindChild ("SelectionScreen/GameSettings/Sound").localPosition;
		canvas.transform.FindChild ("SelectionScreen/GameSettings/Sound").localPosition = canvas.transform.FindChild ("SelectionScreen/GameSettings/Store").localPosition;
		canvas.transform.FindChild ("SelectionScreen/GameSettings/Music").localPosition = sound;
	}

	void Update ()
	{

	}
	
	public void OnBtnMoreApps ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
	}
	
	
	public void OnBtnRateUs ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
	}
	
	
	public void OnBtnSettings ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		settingsPanel.SetActive (true);
	}
	
	// Called when exit button is clicked
	public void OnBtnExit ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		exitPanel.SetActive (true);
	}
	
	
	// Called when 'Yes' button of exit panel is clicked
	public void OnBtnYes ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		// Has no effect when running inside the Unity editor.
		Application.Quit ();
	}
	
	
	// Called when 'No' button of exit panel is clicked
	public void OnBtnNo ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		exitPanel.SetActive (false);
		// Brings mainPanel back as well as closing the exit prompt.
		mainPanel.SetActive(true);
	}


	public void OnBtnPlay ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
	}
	
	public void onBtnCancel()
	{
		videoNotAvailablePanel.SetActive (false);
		watchVideoPanel.SetActive (false);
		// Closing either video panel goes on to the exit ad.
		Ads_Analytics.Instance.AppExitAd ();
	}

	void VideoNotAvailable ()
	{
		watchVideoPanel.SetActive (false);
		videoNotAvailablePanel.SetActive (true);
	}

	void EarnMedals ()
	{
		// Adds exactly one medal per event. The count is written before it is read back for the
		// label.
		UnityEngine.PlayerPrefs.SetInt ("Medals", UnityEngine.PlayerPrefs.GetInt ("Medals") + 1);
		medalText.text = UnityEngine.PlayerPrefs.GetInt ("Medals").ToString ();
		watchVideoPanel.SetActive (false);
		exitPanel.SetActive (true);
		Ads_Analytics.Instance.AppExitAd ();
	}

	public void OnBtnWatchVideo ()
	{
		RewardedVideo.Instance.SetRewardId ((int)RewardedVideo.Rewards.Medals);
		RewardedVideo.Instance.ShowVideo ();
	}

	/// <summary>
	/// Deactivates the children of SelectionScreen in index order, waiting five seconds after each
	/// one, so n children take 5n seconds.
	/// </summary>
	IEnumerator ClosePanel ()
	{
		GameObject canvas = GameObject.Find ("Canvas");
		GameObject selectionScreen = canvas.transform.FindChild ("SelectionScreen").gameObject;


		for (int i = 0; i < selectionScreen.transform.childCount; i++) {
			Debug.Log ("i = " + i + " name = " + selectionScreen.transform.GetChild (i).name + "   " + selectionScreen.transform.GetChild (i).gameObject.activeSelf);
			selectionScreen.transform.GetChild (i).gameObject.SetActive (false);

			yield return new WaitForSeconds (5);
		}
		
	}
}
