/*
 * Runs the in-level interface: it listens for level fail, level complete and rewarded-video
 * events, shows the matching dialogues, and handles the buttons that pause, resume, restart,
 * advance or leave a level. Time.timeScale acts as a shared pause switch. Pause, the reward
 * countdown and every third completed level set it to 0, and the navigation buttons set it back to
 * 1 before loading a scene. The static GameConstants flags LevelFailed, LevelComplete and Paused
 * are shared with other scripts and are cleared on Awake and on restart or quit. A failure starts
 * a ten-second unscaled countdown for a rewarded continue, which watching the video stops and the
 * video-end event resolves by clearing the failed flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;

public class GamePlayUIManager : MonoBehaviour
{

    public string[] objective;
    public GameObject objectiveDialogue;
    public GameObject levelCompleteDialogue;
    public GameObject levelFailDialogue;
    public GameObject pauseDailogue;
    public GameObject pauseOnApplicationResume;
    public GameObject loadingPanel;
    public Text objectiveText;
    public GameObject tutorial;
    public GameObject rewardedVideoPanel;
    public GameObject videoNotAvailablePanel;
    public Image rewardVideoWaitFill;
    public AudioClip levelFailSound;
    public Transform[] removeAdsButton;
    public GameObject rateUsDialogue;
    public GameObject cf2Joystick;
    public Button sprint;
    public Sprite sprintButtonUnpressedState;
    public Sprite sprintButtonPressedState; 
    string level_name;

    [Space(20)]
    public GameObject TimerPanel;

    /// <summary>
    /// Handle to the running CheckRewardTime countdown, kept so a repeated failure or the
    /// watch-video button can stop it before it finalises the failure.
    /// </summary>
    Coroutine rewardVideoWait;
    /// <summary>
    /// Overwritten by each Awake, so it refers to the manager of the most recently loaded scene.
    /// </summary>
    public static GamePlayUIManager Instance;

    private void Awake()
    {
        Instance = this;
        // Cleared on every scene load so a reloaded level does not begin already failed or
        // complete.
        GameConstants.LevelComplete = false;
        GameConstants.LevelFailed = false;

        // GetInt returns 0 for a key that was never saved, so the tutorial also appears on the
        // first run.
        if (PlayerPrefs.GetInt("TutorialDone") == 0)
        {
            tutorial.SetActive(true);
        }
    }

    private void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a manager destroyed with its scene is not
        // invoked by these static events.
        EventManager.OnLevelFailed += LevelFailed;
        EventManager.OnLevelComplete += LevelComplete;
        RewardedVideo.OnVideoNotAvailable += VideoNotAvailable;
        RewardedVideo.OnVideoEnd += HideRewardPanel;
    }

    private void OnDisable()
    {
        EventManager.OnLevelFailed -= LevelFailed;
        EventManager.OnLevelComplete -= LevelComplete;
        RewardedVideo.OnVideoNotAvailable -= VideoNotAvailable;
        RewardedVideo.OnVideoEnd -= HideRewardPanel;
    }

    void Start()
    {
        Debug.Log("GamePlayUIManager===========>");
        print(PlayerPrefs.GetInt("LevelNo") + "next level is loaded"); 
        // Sprint and the Fire3 input are reset at level start so a sprint held when the previous
        // scene ended does not carry over.
        ThirdPersonCharacter.Instance.sprint = false;
        CrossPlatformInputManager.SetAxis("Fire3",0);
        CrossPlatformInputManager.SetButtonUp("Fire3");

        if (Application.platform == RuntimePlatform.Android)
        {
            Ads_Analytics.Instance.HideBanner();
        }

        if (PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs) == 1)
        {
            foreach (Transform c in removeAdsButton)
            {
                c.gameObject.SetActive(false);
            }
        }

        // For example, LevelNo 4 gives "Level_4".
        level_name = "Level_" + PlayerPrefs.GetInt("LevelNo").ToString();

        // Children are found by path under the fail dialogue's parent. FindChild returns null for
        // a path that does not match, and the following .gameObject then throws, so renaming these
        // scene objects stops Start at that point.
        GameObject canvas = levelFailDialogue.transform.parent.gameObject;
        canvas.transform.FindChild("Level Failed Dialogue/BG/Bts/RemoveAds (1)").gameObject.SetActive(false);
        canvas.transform.FindChild("GameCompleteDailogue/BG/RemoveAds").gameObject.SetActive(false);

        GameObject gameSettings = canvas.transform.FindChild("GameSettings (1)").gameObject;
        gameSettings.transform.FindChild("Store").gameObject.SetActive(false);

        // Sound's position is captured before Sound moves. Music then takes Sound's old spot and
        // Sound takes the spot of the hidden Store button, closing the gap.
        Vector3 soundPosition = gameSettings.transform.FindChild("Sound").localPosition;
        gameSettings.transform.FindChild("Music").localPosition = soundPosition;
        gameSettings.transform.FindChild("Sound").localPosition = gameSettings.transform.FindChild("Store").localPosition;

        gameSettings.transform.FindChild("AllPanels/AnimationsPanel/UnlockNextAnimation").gameObject.SetActive(false);
        gameSettings.transform.FindChild("AllPanels/AnimationsPanel/Unlock All animations").gameObject.SetActive(false);
        gameSettings.transform.FindChild("UnLockFullGame").gameObject.SetActive(false);
        gameSettings.transform.FindChild("Tutorial").gameObject.SetActive(false);
    }
    
    public void OnBtnOk()
    {
        SoundManager.Instance.PlayBtnClickSound();
        objectiveDialogue.SetActive(false);
    }

    public void OnBtnNextLevel()
    {
        MuteAudio(false);
        SoundManager.Instance.PlayBtnClickSound();
        // timeScale is a global that survives scene loads, so it is restored first; without this,
        // the next scene would start frozen after a pause or a third-level completion.
        Time.timeScale = 1;
        SoundManager.Instance.StopLevelEndSound();
        // LevelNo 15 or higher goes to scene index 0 and leaves the number unchanged. Otherwise,
        // for example, 7 becomes 8 and the same scene reloads, and its Start reads the new number.
        if (PlayerPrefs.GetInt("LevelNo") >= 15)
        {
            SceneManager.LoadScene(0);
        }
        else
        {
            PlayerPrefs.SetInt("LevelNo", PlayerPrefs.GetInt("LevelNo") + 1);
            loadingPanel.SetActive(true);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public void OnBtnRestart()
    {
        MuteAudio(false);
        SoundManager.Instance.PlayBtnClickSound();
        SoundManager.Instance.StopLevelEndSound();
        Time.timeScale = 1;
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // The scene switch takes effect after this method returns, so these static resets still
        // run before the reloaded scene's Awake.
        RestartAnalytics();
    }

    /// <summary>
    /// A restart from the pause dialogue clears Paused and calls OnPauseAd; the level flags are
    /// cleared in every case.
    /// </summary>
    private void RestartAnalytics()
    {
        if (GameConstants.Paused)
        {
            GameConstants.Paused = false;
            Ads_Analytics.Instance.OnPauseAd();
        }

        if (GameConstants.LevelComplete)
        {
            GameConstants.LevelComplete = false;
        }
        if (GameConstants.LevelFailed)
        {
            GameConstants.LevelFailed = false;
        }
    }

    private void QuitAnalytics()
    {
        if (GameConstants.LevelComplete)
        {
            GameConstants.LevelComplete = false;
        }
        if (GameConstants.LevelFailed)
        {
            GameConstants.LevelFailed = false;
        }
    }

    public void OnBtnMainMenu()
    {
        MuteAudio(false);
        SoundManager.Instance.PlayBtnClickSound();
        SoundManager.Instance.StopLevelEndSound();
        Time.timeScale = 1;
        // The menu uses scene index 1, while finishing the last level goes to index 0.
        SceneManager.LoadScene(1);
        QuitAnalytics();
        SoundManager.Instance.MuteMusic(false);
    }

    /// <summary>
    /// Pausing turns off the audio listener and every AudioSource, freezes time and sets Paused,
    /// which RestartAnalytics checks later; OnBtnResume undoes these steps.
    /// </summary>
    public void OnBtnPause()
    {
        SoundManager.Instance.EnableAudioListener(false);
        MuteAudio(true);
        Time.timeScale = 0;
        pauseDailogue.SetActive(true);
        GameConstants.Paused = true;

        Debug.Log("GamePlayUIManager.OnBtnPause打开游戏设置=============>");
        YAdsController.ShowInsert(3, "插屏_设置");
    }

    public void OnBtnResume()
    {
        MuteAudio(false);
        SoundManager.Instance.EnableAudioListener(true);
        SoundManager.Instance.PlayBtnClickSound();
        Time.timeScale = 1;
        pauseDailogue.SetActive(false);
        GameConstants.Paused = false;

        // Any exception from hiding the banner is caught and ignored, so resuming always
        // completes.
        try
        {
            Ads_Analytics.Instance.HideBanner();
            print("Hiding banner");
        }
        catch 
        {

        }
    }

    private void ResetAllStatics()
    {
        GameConstants.LevelComplete = false;
        GameConstants.LevelFailed = false;
    }

    /// <summary>
    /// Enables or disables every AudioSource component found. FindObjectsOfType skips inactive
    /// objects, so sources on inactive objects keep their current state.
    /// </summary>
    private void MuteAudio(bool mute)
    {
        AudioSource[] audioFiles = FindObjectsOfType<AudioSource>();
        foreach (AudioSource c in audioFiles)
        {
            c.enabled = !mute;
        }
    }

    /// <summary>
    /// Hides both end-of-level dialogues and unmutes music without touching timeScale.
    /// </summary>
    public void OnBtnContinue()
    {
        SoundManager.Instance.PlayBtnClickSound();
        levelCompleteDialogue.SetActive(false);
        levelFailDialogue.SetActive(false);
        SoundManager.Instance.MuteMusic(false);
    }

    private void LevelFailed()
    {
        Debug.Log("游戏失败====================>");
        // This call runs on every fail event; the steps below run only for the first failure while
        // LevelFailed is false.
        YAdsController.ShowInsert(2, "插屏_失败成功");

        if (!GameConstants.LevelFailed)
        {
            GameConstants.LevelFailed = true;
            SoundManager.Instance.PlayLevelEndSound(levelFailSound);
            if (rewardVideoWait != null)
            {
                StopCoroutine(rewardVideoWait);
            }
            // Any earlier countdown is stopped first so that only one instance updates the fill
            // image.
            rewardVideoWait = StartCoroutine(CheckRewardTime());
            rewardedVideoPanel.SetActive(true);
            PlayerHealth.Instance.HealthBtn.interactable = false;
        }
    }

    /// <summary>
    /// Has no guard flag, so every complete event shows the dialogue again and repeats the ad,
    /// analytics and achievement checks.
    /// </summary>
    public void LevelComplete()
    {
        Debug.Log("游戏成功====================>");
        YAdsController.ShowInsert(2, "插屏_失败成功");

        print("Unity: In GamePlayUI  Level is completed..");
        levelCompleteDialogue.SetActive(true);
        print("Unity: Level is completed...");

        try
        {
            Ads_Analytics.Instance.LevelCompleteAd_Analytics(PlayerPrefs.GetInt("LevelNo"));
        }
        catch 
        {
          
        }

     
        if (PlayerPrefs.GetInt("LevelNo") == 1)
        {
            PlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BEGINNER");

        }

        if (PlayerPrefs.GetInt("LevelNo") == 6)
        {
            PlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_OPERATION_HELL");

        }

        if (PlayerPrefs.GetInt("LevelNo") == 11)
        {
            PlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_GODFATHER");
        }

        // Strictly greater than 1000, so a total of exactly 1000 does not unlock it.
        if (PlayerPrefs.GetInt("TotalScore") > 1000)
        {
            PlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SKILLED_ESCAPER");

        }

        // Levels 3, 6, 9 and so on freeze time here; a LevelNo of 0 also matches.
        if (PlayerPrefs.GetInt("LevelNo") % 3 == 0)
        {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Counts down from 10 s using unscaled time, so it keeps running while timeScale is 0, and it
    /// maps the time left onto the fill, so 2.5 s in gives 0.75. Image.fillAmount is clamped to
    /// 0..1, so once the timer passes zero the fill reads 0, and the failure is finalised by
    /// marking the flag, hiding TimerPanel and reporting the level.
    /// </summary>
    IEnumerator CheckRewardTime()
    {
        Time.timeScale = 0;
        float rewardVideoTimer = 10f;
        while (rewardVideoTimer >= 0)
        {
            rewardVideoTimer -= Time.unscaledDeltaTime;
            rewardVideoWaitFill.fillAmount = rewardVideoTimer / 10f;

            if (rewardVideoWaitFill.fillAmount <= 0 || (rewardVideoTimer <= 0 && !GameConstants.LevelFailed))
            {
                GameConstants.LevelFailed = true;
                TimerPanel.SetActive(false);
                try
                {
                    Ads_Analytics.Instance.LevelFailAd_Analytics(PlayerPrefs.GetInt("LevelNo"));
                }
                catch 
                {

                }

                yield break;
            }
            yield return null;
        }
    }

    private void VideoNotAvailable()
    {
        rewardedVideoPanel.SetActive(false);
        videoNotAvailablePanel.SetActive(true);
    }

    /// <summary>
    /// Declining the continue closes both video panels, marks the level failed, shows the fail
    /// dialogue and reports the level number.
    /// </summary>
    public void OnBtnCancel()
    {
        rewardedVideoPanel.SetActive(false);
        videoNotAvailablePanel.SetActive(false);
        GameConstants.LevelFailed = true;
        levelFailDialogue.SetActive(true);
        Ads_Analytics.Instance.LevelFailAd_Analytics(PlayerPrefs.GetInt("LevelNo"));
    }

    /// <summary>
    /// The countdown is stopped so it cannot finalise the failure while the video plays. The result
    /// arrives through OnVideoEnd (HideRewardPanel) or OnVideoNotAvailable (VideoNotAvailable).
    /// </summary>
    public void OnBtnWatchVideo()
    {
        RewardedVideo.Instance.SetRewardId((int)RewardedVideo.Rewards.Continue);
        RewardedVideo.Instance.ShowVideo();

        if (rewardVideoWait != null)
        {
            StopCoroutine(rewardVideoWait);
        }
    }

    /// <summary>
    /// Clearing LevelFailed lets a later fail event run the full failure path again.
    /// </summary>
    void HideRewardPanel()
    {
        rewardedVideoPanel.SetActive(false);
        GameConstants.LevelFailed = false;
    }

    /// <summary>
    /// Opens the store page, then returns to the level-complete dialogue in the same way as
    /// OnBtnNo.
    /// </summary>
    public void OnBtnRateUs()
    {
        SoundManager.Instance.PlayBtnClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.kick.army.training.school.game");
        rateUsDialogue.SetActive(false);
        levelCompleteDialogue.SetActive(true);
    }

    public void OnBtnNo()
    {
        SoundManager.Instance.PlayBtnClickSound();
        rateUsDialogue.SetActive(false);
        levelCompleteDialogue.SetActive(true);
    }
}
