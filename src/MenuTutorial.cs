/*
 * Shows the area-selection hint only while the "MenuTutorial" pref is 0. Mode selection turns the
 * indicator and text on, and area selection turns them off. TutorialDone sets the pref to 1, after
 * which neither has any effect.
 */
using UnityEngine;

public class MenuTutorial : MonoBehaviour
{
	public Animator areaSelectionIndicator;
	public GameObject areaSelectionText;
	public Animator levelSelectionIndicator;

	public static MenuTutorial Instance;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void OnBtnModeSelect ()
	{
		if (PlayerPrefs.GetInt ("MenuTutorial") == 0) {
			areaSelectionIndicator.enabled = true;
			areaSelectionText.SetActive (true);
		}
	}

	public void OnBtnAreaSelect ()
	{
		if (PlayerPrefs.GetInt ("MenuTutorial") == 0) {
			areaSelectionIndicator.enabled = false;
			areaSelectionText.SetActive (false);
		}
	}

	public void TutorialDone ()
	{
		PlayerPrefs.SetInt ("MenuTutorial", 1);
	}
}
