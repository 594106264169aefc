/*
 * Toggles mute on SoundManager's music source and on both of its effect sources, swapping the
 * button sprites: index 0 for unmuted, 1 for muted. The static musicOn mirrors the music mute
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MySettings : MonoBehaviour
{
	public Sprite[] musicSprites;
	public Sprite[] soundSprites;

	public Image musicBtn;
	public Image soundBtn;


	public static bool musicOn = true;

	public void OnBtnBack ()
	{
		SoundManager.Instance.PlayBtnClickSound ();
		gameObject.SetActive (false);

	}

	public void OnBtnMusic ()
	{
		SoundManager.Instance.PlayBtnClickSound ();

		// The toggle follows the source's actual mute flag, not musicOn.
		if (!SoundManager.Instance.musicSource.mute) {
			musicOn = false;
			SoundManager.Instance.musicSource.mute = true;
			musicBtn.sprite = musicSprites [1];
		} else {
			musicOn = true;
			SoundManager.Instance.musicSource.mute = false;
			musicBtn.sprite = musicSprites [0];
		}
	}

	public void OnBtnSound ()
	{
		SoundManager.Instance.PlayBtnClickSound ();

		if (!SoundManager.Instance.soundSource.mute) {
			SoundManager.Instance.soundSource.mute = true;
			SoundManager.Instance.levelEndSound.mute = true;
			soundBtn.sprite = soundSprites [1];
		} else {
			SoundManager.Instance.soundSource.mute = false;
			SoundManager.Instance.levelEndSound.mute = false;
			soundBtn.sprite = soundSprites [0];
		}
	}
}
