/*
 * Runs the level-selection screen. It reads how many levels are unlocked in each area from
 * PlayerPrefs, makes those buttons interactable and animates only the newest unlocked button per
 * area. The levels array is laid out in blocks of five: indices 0–4 are forest, 5–9 desert and
 * 10–14 snow. SelectLevel stores the choice in "LevelNo" and fills in the details panel, and
 * OnBtnSelect then loads the gameplay scene. UnlockNextLevel advances the saved counts and calls
 * SetLevelsLock so the buttons refresh.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
	public Transform[] levels;
	public Image highlight;
	public GameObject loading;
	public AudioClip bgMusic;
	public Button selectButton;

	public GameObject levelDetails;
	public Text levelNoText;
	public Text levelTimeText;
	public Text levelAreaText;
	public string[] levelTime;
	public GameObject otherPanels;
	public GameObject videoNotAvailablePanel;

	public GameObject [] RewardVideoBtns;
	public Text medalsText;

	private int levelOpened;
	/// <summary>
	/// Per-area unlock counts (forest, desert, snow), cached from PlayerPrefs each time
	/// SetLevelsLock runs.
	/// </summary>
	private int mission1Levels;
	private int mission2Levels;
	private int mission3Levels;
	
	[Space(20)]
	public GameObject NA_Panel;
	public GameObject LevelUnlockRWPanel;

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened LevelSelection.
	/// </summary>
	public static LevelSelection instance;
	
	
	/// <summary>
	/// Each += here has a matching -= in OnDisable. Without the removal, handlers would keep firing
	/// after the panel is disabled, and each re-enable would add another copy.
	/// </summary>
	void OnEnable()
	{
		Ads_Analytics.Instance.SelectionSceneAd ();
		EventManager.OnLevelUnlock += UnlockNextLevel;
		RewardedVideo.OnVideoNotAvailable += VideoNotAvailable;
		EventManager.OnUnlockFullGame += SetLevelsLock;
		EventManager.OnPurchaseMedals += UpdateMedals;
		Analytics_Handler.Instance.m_MyEvents.Invoke(8);
	}

	void Awake ()
	{
		instance = this;
	}

	void OnDisable()
	{
		EventManager.OnLevelUnlock -= UnlockNextLevel;
		RewardedVideo.OnVideoNotAvailable -= VideoNotAvailable;
		EventManager.OnUnlockFullGame -= SetLevelsLock;
		EventManager.OnPurchaseMedals -= UpdateMedals;
		Analytics_Handler.Instance.m_MyEvents.Invoke(9);
	}
	// Use this for initialization
	void Start ()
	{
		// Seeds the forest count to 1 so the first level is open on a fresh install and the
		// mission1Levels - 1 index in SetLevelsLock is 0.
		if (!UnityEngine.PlayerPrefs.HasKey ("Mission1Levels")) {
			UnityEngine.PlayerPrefs.SetInt ("Mission1Levels", 1);
		}

		SetLevelsLock ();
	
	}
	
	/// <summary>
	/// Only ever turns buttons on and never sets interactable to false, so the locked look of the
	/// remaining buttons comes from their starting state in the scene.
	/// </summary>
	public void SetLevelsLock ()
	{
		mission1Levels = UnityEngine.PlayerPrefs.GetInt ("Mission1Levels");
		mission2Levels = UnityEngine.PlayerPrefs.GetInt ("Mission2Levels");
		mission3Levels = UnityEngine.PlayerPrefs.GetInt ("Mission3Levels");

		//Level is Forest
		for (int i = 0; i < mission1Levels; i++) {
			
			levels [i].GetComponent<Button> ().interactable = true;
			// Every unlocked animator is switched off first, and the next step re-enables the last
			// one. For example, with 3 forest levels, buttons 0–2 become interactable and only
			// levels[2] animates.
			levels [i].GetComponent<Animator> ().enabled = false;
		}

		levels [mission1Levels - 1].GetComponent<Animator> ().enabled = true;


		//Level is Desert
		for (int i = 0; i < mission2Levels; i++) {
			
			levels [i + 5].GetComponent<Button> ().interactable = true;
			levels [i + 5].GetComponent<Animator> ().enabled = false;
		}

		if (mission2Levels > 0) {
			// Desert buttons start at index 5, so the newest is mission2Levels + 4. With 2 desert
			// levels, indices 5 and 6 open and levels[6] animates. The > 0 guard skips this when
			// no desert level is open.
			levels [mission2Levels + 4].GetComponent<Animator> ().enabled = true;
		}
		
		//Level is Snow
		for (int i = 0; i < mission3Levels; i++) {
			
			levels [i + 10].GetComponent<Button> ().interactable = true;
			levels [i + 10].GetComponent<Animator> ().enabled = false;
		}

		if (mission3Levels > 0) {
			// Same pattern for snow, whose block starts at index 10.
			levels [mission3Levels + 9].GetComponent<Animator> ().enabled = true;
		}


		PlayerPrefs.Save ();
		Debug.Log(" yo yo ");
		// Each area's lock overlay is refreshed through its own singleton, which is skipped when
		// that instance is absent.
		if (CheckLockedLevel.Instance) {
			CheckLockedLevel.Instance.ActiateLock ();
			print ("checking lokd levels");
		}

		if (DesertLevels.Instance) {
			DesertLevels.Instance.ActiateLock ();
		}

		if (SnowLevels.Instance) {
			SnowLevels.Instance.ActiateLock ();
		}
	}

	/// <summary>
	/// level is 1-based, so levelTime is read at level - 1.
	/// </summary>
	public void SelectLevel(int level)
	{
		SoundManager.Instance.PlayBtnClickSound ();

		UnityEngine.PlayerPrefs.SetInt ("LevelNo", level);
		otherPanels.SetActive (false);
		levelDetails.SetActive (true);
		selectButton.interactable = true;

		levelNoText.text = "关卡: "+ level.ToString();
		levelTimeText.text = "总时间: "+ levelTime [level-1];

		// The checks run in order and later ones overwrite earlier ones. Level 7 passes the first
		// two and ends as DESERT, and level 12 ends as SNOW.
		if (level >= 1) {
			levelAreaText.text = "AREA: FOREST";
		}

		if (level > 5) {
			levelAreaText.text = "AREA: DESERT";
		}

		if (level > 10) {
			levelAreaText.text = "AREA: SNOW";
		}
	}

	/// <summary>
	/// Relies on "LevelNo" having been written by SelectLevel. The loading overlay is shown before
	/// the asynchronous load begins.
	/// </summary>
	public void OnBtnSelect ()
	{

		SoundManager.Instance.PlayBtnClickSound ();

		loading.SetActive (true);
		SceneManager.LoadSceneAsync ("GamePlayNew");
	}

	

	public void OnBtnBack ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		gameObject.SetActive (false);

	}

	/// <summary>
	/// The increment cascades through the areas. With forest at 5 and desert at 5, desert first
	/// becomes 6, the next check clamps it to 5 and snow goes up by 1. With forest at 3, only
	/// forest changes, to 4.
	/// </summary>
	void UnlockNextLevel ()
	{
		
		if (UnityEngine.PlayerPrefs.GetInt ("Mission1Levels") < 5) {
			UnityEngine.PlayerPrefs.SetInt ("Mission1Levels", UnityEngine.PlayerPrefs.GetInt ("Mission1Levels") + 1);
		}

			// Only when forest was already full does the call add one desert level here.
			else if (UnityEngine.PlayerPrefs.GetInt ("Mission1Levels") >= 5) {
			UnityEngine.PlayerPrefs.SetInt ("Mission1Levels", 5);
			UnityEngine.PlayerPrefs.SetInt ("Mission2Levels", UnityEngine.PlayerPrefs.GetInt ("Mission2Levels") + 1);
		}

			// A desert count pushed past 5 was already full: it is clamped back and snow gets the level.
			if (UnityEngine.PlayerPrefs.GetInt ("Mission2Levels") > 5) {
			UnityEngine.PlayerPrefs.SetInt ("Mission2Levels", 5);
			UnityEngine.PlayerPrefs.SetInt ("Mission3Levels", UnityEngine.PlayerPrefs.GetInt ("Mission3Levels") + 1);
		}

			// Caps snow at 5. Once all three areas are at 5, another call leaves every count
			// unchanged.
			if (UnityEngine.PlayerPrefs.GetInt ("Mission3Levels") >= 5) {
			UnityEngine.PlayerPrefs.SetInt ("Mission3Levels", 5);
		}

		UnityEngine.PlayerPrefs.Save ();
		SetLevelsLock ();
	}

	void VideoNotAvailable ()
	{
		videoNotAvailablePanel.SetActive (true);
	}

	public void OnBtnOk()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		videoNotAvailablePanel.SetActive (false);
	}

	/// <summary>
	/// Both video buttons request the UnlockLevel reward, but this one calls ShowVideo while
	/// Level_WV calls WatchVideoLevels.
	/// </summary>
	public void OnBtnWatchVideo ()
	{
		SoundManager.Instance.PlayBtnClickSound ();

		RewardedVideo.Instance.SetRewardId ((int)RewardedVideo.Rewards.UnlockLevel);
		RewardedVideo.Instance.ShowVideo ();
	}

	public void Level_WV() // For Other Level Rewarded Video
	{
		SoundManager.Instance.PlayBtnClickSound();

		RewardedVideo.Instance.SetRewardId ((int)RewardedVideo.Rewards.UnlockLevel);
		RewardedVideo.Instance.WatchVideoLevels ();
	}

	void UpdateMedals ()
	{
		// Shows the saved "Medals" value, which is 0 if it was never set.
		medalsText.text = UnityEngine.PlayerPrefs.GetInt ("Medals").ToString ();
	}

	public void BtnClickSound ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
	}
}
