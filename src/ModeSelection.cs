/*
 * Shows the saved medals, total score and rank, with the rank defaulting to "RECRUIT". The chosen
 * mode is recorded in the "ChallangeMode" pref, which Start resets to 0 (campaign).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ModeSelection : MonoBehaviour
{
	public Text medalsText;
	public Text scoreText;
	public Text rankText;

	public GameObject loading;
	void OnEnable ()
	{
		EventManager.OnPurchaseMedals += UpdateMedals;
		Analytics_Handler.Instance.m_MyEvents.Invoke(4);
	}

	void OnDisable ()
	{
		EventManager.OnPurchaseMedals -= UpdateMedals;
		Analytics_Handler.Instance.m_MyEvents.Invoke(5);
	}

	void Start ()
	{
		if (!UnityEngine.PlayerPrefs.HasKey ("Rank")) {
			UnityEngine.PlayerPrefs.SetString ("Rank", "RECRUIT");
		}

		medalsText.text = UnityEngine.PlayerPrefs.GetInt ("Medals").ToString ();
		scoreText.text = UnityEngine.PlayerPrefs.GetInt ("TotalScore").ToString ();
		rankText.text = UnityEngine.PlayerPrefs.GetString ("Rank");

		UnityEngine.PlayerPrefs.SetInt ("ChallangeMode", 0);
	}

	public void OnBtnCampaign ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		UnityEngine.PlayerPrefs.SetInt ("ChallangeMode", 0);
	}

	public void OnBtnChallange ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		UnityEngine.PlayerPrefs.SetInt ("ChallangeMode", 1);
	}

	public void OnBtnSelect ()
	{
		SoundManager.Instance.PlayBtnClickSound ();

		// Reads the pref rather than a field, so the last mode button pressed decides, or Start's
		// 0 if none was pressed. Mode 1 loads gameplay directly, while campaign only requests the
		// selection-scene ad.
		if (UnityEngine.PlayerPrefs.GetInt ("ChallangeMode") == 1) {

			loading.SetActive (true);
			SceneManager.LoadSceneAsync ("GamePlayNew");
		}
		else {

			Ads_Analytics.Instance.SelectionSceneAd ();
		}
	}

	public void OnBtnBack ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
	}

	void UpdateMedals ()
	{
		medalsText.text = UnityEngine.PlayerPrefs.GetInt ("Medals").ToString ();
	}
}
