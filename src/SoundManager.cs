using UnityEngine;

/// <summary>
/// Single persistent player for the music, button clicks and level-end sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    // the active SoundManager object
    public static SoundManager Instance;

    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioSource levelEndSound;
    public AudioClip btnClickSound;

    void Awake()
    {
        // The first manager to wake becomes Instance; a copy loaded with a later scene destroys its
        // own GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void PlayBtnClickSound()
    {
        PlayOneShot(btnClickSound);
    }

    public void PlayOneShot(AudioClip clip)
    {
        soundSource.PlayOneShot(clip);
    }

    public void PlayMusic(AudioClip clip)
    {
        musicSource.clip = clip;
        MuteMusic(false);
        musicSource.Play();
    }

    /// <summary>
    /// The music is muted while the level-end clip plays; MuteMusic(false) brings it back.
    /// </summary>
    public void PlayLevelEndSound(AudioClip clip)
    {
        MuteMusic(true);
        levelEndSound.clip = clip;
        levelEndSound.Play();
    }

    public void StopLevelEndSound()
    {
        levelEndSound.Stop();
    }

    /// <summary>
    /// Music switched off in MySettings stays muted whatever is asked.
    /// </summary>
    public void MuteMusic(bool mute)
    {
        musicSource.mute = mute || !MySettings.musicOn;
    }

    /// <summary>
    /// Switches the loaded scene's listener, so a scene loaded afterwards hears through its own.
    /// </summary>
    public void EnableAudioListener(bool enable)
    {
        FindObjectOfType<AudioListener>().enabled = enable;
    }
}
