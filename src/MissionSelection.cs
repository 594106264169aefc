/*
 * Controls the area picker for forest, desert and snow. An area's lock overlay is hidden once its
 * PlayerPrefs level count is above zero. Pressing an area shows its selection sprite and, if that
 * area is open, its level panel. Desert and snow show a medals requirement and keep the select
 * button disabled until their count is positive. The missions and selectedSprite arrays are
 * indexed 0 forest, 1 desert, 2 snow.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSelection : MonoBehaviour
{
	public GameObject desertLock;
	public GameObject snowLock;
	public Transform[] missions;
	public Text areaText;
	public Text requiredMedalsText;
	public Transform[] selectedSprite;
	public Button selectButton;

	public Text medalsText;

	public static MissionSelection instance;

	private int levelOpened;
	private int mission2Unlock;
	private int mission3Unlock;

	void OnEnable ()
	{
		EventManager.OnUnlockFullGame += UnlockAllMissions;
		EventManager.OnPurchaseMedals += UpdateMedals;
		Analytics_Handler.Instance.m_MyEvents.Invoke(6);
	}

	void OnDisable ()
	{
		EventManager.OnUnlockFullGame -= UnlockAllMissions;
		EventManager.OnPurchaseMedals -= UpdateMedals;
		Analytics_Handler.Instance.m_MyEvents.Invoke(7);
	}

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		// Writes the same first-run defaults as LevelSelection.Start, so whichever screen starts
		// first seeds them.
		if (!UnityEngine.PlayerPrefs.HasKey ("LevelNo")) {
			UnityEngine.PlayerPrefs.SetInt ("LevelNo", 1);
		}

		if (!UnityEngine.PlayerPrefs.HasKey ("Mission1Levels")) {
			UnityEngine.PlayerPrefs.SetInt ("Mission1Levels", 1);
		}

		SetMissionsLock ();
	}

	/// <summary>
	/// Only hides locks and never shows them again, so calling it repeatedly is harmless.
	/// </summary>
	public void SetMissionsLock ()
	{
		mission2Unlock = UnityEngine.PlayerPrefs.GetInt ("Mission2Levels");
		mission3Unlock = UnityEngine.PlayerPrefs.GetInt ("Mission3Levels");

		//Mission 2 is Desert
		if (mission2Unlock > 0) {
			desertLock.SetActive (false);
		}


		//Mission 3 is Snow
		if (mission3Unlock > 0) {
			snowLock.SetActive (false);
		}
		Debug.Log ("chsl ja");
	}

	public void OnBtnForest ()
	{
		SoundManager.Instance.PlayBtnClickSound ();

		areaText.text = "AREA: FOREST";

		foreach (Transform tr in missions) {
			tr.gameObject.SetActive (false);
		}

		missions [0].gameObject.SetActive (true);

		foreach (Transform tr in selectedSprite) {
			tr.gameObject.SetActive (false);
		}

		selectedSprite [0].gameObject.SetActive (true);
		
		// The requirement label is shown and hidden through its parent object.
		requiredMedalsText.transform.parent.gameObject.SetActive (false);
		selectButton.interactable = true;
	}
	
	public void UnlockAllMissions ()
	{
		Debug.Log ("Unlocking Missions");
		// 5 is the same per-area cap that LevelSelection.UnlockNextLevel enforces.
		UnityEngine.PlayerPrefs.SetInt ("Mission1Levels", 5);
		UnityEngine.PlayerPrefs.SetInt ("Mission2Levels", 5);
		UnityEngine.PlayerPrefs.SetInt ("Mission3Levels", 5);
		UnityEngine.PlayerPrefs.Save ();

		SetMissionsLock ();
	}

	public void OnBtnDesert ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		// The button is disabled first and re-enabled only when the area is open. If desert is
		// still locked, the mission panels are left as they were.
		selectButton.interactable = false;
		areaText.text = "AREA: DESERT";
		requiredMedalsText.transform.parent.gameObject.SetActive (true);
		// The medal figure is display text only. Whether the area opens depends solely on
		// Mission2Levels being above zero.
		requiredMedalsText.text = "REQUIRED MEDALS: 25";

		foreach (Transform tr in selectedSprite) {
			tr.gameObject.SetActive (false);
		}

		selectedSprite [1].gameObject.SetActive (true);

	
		if (UnityEngine.PlayerPrefs.GetInt ("Mission2Levels") > 0) {
			requiredMedalsText.transform.parent.gameObject.SetActive (false);
			
			foreach (Transform tr in missions) {
				tr.gameObject.SetActive (false);
			}

			missions [1].gameObject.SetActive (true);
			selectButton.interactable = true;
		}
	}

	public void OnBtnSnow ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		selectButton.interactable = false;
		areaText.text = "AREA: SNOW";
		requiredMedalsText.transform.parent.gameObject.SetActive (true);
			requiredMedalsText.text = "REQUIRED MEDALS: 35";

		foreach (Transform tr in selectedSprite) {
			tr.gameObject.SetActive (false);
		}

		selectedSprite [2].gameObject.SetActive (true);

	
		// Same gate as desert, checked against Mission3Levels.
		if (UnityEngine.PlayerPrefs.GetInt ("Mission3Levels") > 0) {
			requiredMedalsText.transform.parent.gameObject.SetActive (false);
			
			foreach (Transform tr in missions) {
				tr.gameObject.SetActive (false);
			}

			missions [2].gameObject.SetActive (true);
			selectButton.interactable = true;
		}
	}

	public void BtnClickSound ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
	}

	public void UpdateMedals ()
	{
		medalsText.text = UnityEngine.PlayerPrefs.GetInt ("Medals").ToString ();
	}
}
