/*
 * Runs the settings screen: it switches panels, moves selection markers, stores the chosen vault,
 * climb and slide animations, and tracks which of six unlockable animations the player owns.
 * Unlock state is kept in PlayerPrefs under each name in animationsToUnlock, with 1 meaning
 * unlocked. animationsButton is indexed in parallel with that array, so the two must keep the same
 * order and the button array needs at least six entries. Start rebuilds the buttons from prefs
 * through SetAnimationsUI, and the unlock methods write prefs and then refresh. EventManager and
 * RewardedVideo events drive the animation unlocks, the full-game unlock and the booster counters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameSettings : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; refers to the most recently awakened settings screen.
    /// </summary>
    public static GameSettings instance;
    public GameObject AnimationsPanel;
    public Transform AllPanels;
    public Transform AnimationsPack;
    public RectTransform selectedAnimSet, selectedSound, selectedMusic, highlight;
    public Button[] animationsButton;
    public Sprite unlockedAnimSprite;
    public GameObject videoNotAvailablePanel;
    public GameObject watchVideoBtn;
    public GameObject tutorial;
    public GameObject[] unlockGameBtn;
    public GameObject RemoveAdsButton;
    public Text healthBoostersText, staminaBoostersText;
    public GameObject unlockAllAnimationsButton;

    /// <summary>
    /// Order matters: index i pairs with animationsButton[i], UnlockAnimation maps LevelNo 2 to
    /// index 0, and the last entry serves as the marker that every animation is unlocked.
    /// </summary>
    private string[] animationsToUnlock = new string[] { "SpeedVault", "KongVault", "DashVault", "FrontFlipVault", "LongJumpVault", "HeroicLand" };

    private void OnEnable()
    {
        EventManager.OnAnimationUnlock += UnlockNextAnimation;
        RewardedVideo.OnVideoNotAvailable += VideoNotAvailable;
        EventManager.OnUnlockFullGame += UnlockFullGame;
        EventManager.OnHealthBooster += UpdateHealthBoosters;
        EventManager.OnStaminaBooster += UpdateStaminaBoosters;      
    }

    private void OnDisable()
    {
        EventManager.OnAnimationUnlock -= UnlockNextAnimation;
        RewardedVideo.OnVideoNotAvailable -= VideoNotAvailable;
        EventManager.OnUnlockFullGame -= UnlockFullGame;
        EventManager.OnHealthBooster -= UpdateHealthBoosters;
        EventManager.OnStaminaBooster -= UpdateStaminaBoosters;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Debug.Log("GameSettings游戏设置=========================>");
        SetAnimationsUI();
        healthBoostersText.text = PlayerPrefs.GetInt("HealthBoosters").ToString();
        staminaBoostersText.text = PlayerPrefs.GetInt("StaminaBoosters").ToString();
        // Once the full game is unlocked, every unlock-game button stays hidden on later loads.
        if(PlayerPrefs.GetInt("FullGameUnlocked") == 1)
        {
            for(int i = 0; i < unlockGameBtn.Length; i++)
            {
                unlockGameBtn[i].SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs) == 1)
        {
            RemoveAdsButton.SetActive(false);
        }

        // This pref is set to 1 by UnlockAllAnimations.
        if (PlayerPrefs.GetInt("allAnimationsLock") == 1)
        {
            unlockAllAnimationsButton.SetActive(false);
        }


    }

    /// <summary>
    /// Hides every direct child of AllPanels, then shows the animations panel.
    /// </summary>
    public void OnBtnAnimations()
    {
        foreach (Transform panel in AllPanels)
        {
            panel.gameObject.SetActive(false);
        }
        AnimationsPanel.SetActive(true);
    }

    public void SelectAnimationSet(GameObject AnimSet)
    {
        SoundManager.Instance.PlayBtnClickSound();
        foreach (Transform panel in AnimationsPack)
        {
            panel.gameObject.SetActive(false);
        }
        AnimSet.SetActive(true);
    }

    /// <summary>
    /// After moving the marker, it places the marker at sibling index 1. UI siblings draw in order,
    /// so the marker renders above the child at index 0 and below any later siblings.
    /// </summary>
    public void HighlightButton(RectTransform currentSelected)
    {
        SoundManager.Instance.PlayBtnClickSound();
        Highlight(highlight, currentSelected);
        highlight.transform.parent = currentSelected.transform.parent;
        highlight.SetSiblingIndex(1);
    }

    public void HighlightSelectedAnimSet(RectTransform currentSelected)
    {
        Highlight(selectedAnimSet, currentSelected);
    }

    public void HighlightSelectedSound(RectTransform currentSelected)
    {
        Highlight(selectedSound, currentSelected);
    }
    public void HighlightSelectedMusic(RectTransform currentSelected)
    {
        Highlight(selectedMusic, currentSelected);
    }

    /// <summary>
    /// Reparents the marker next to the target and copies its anchors and anchored position; the
    /// marker keeps its own size and pivot.
    /// </summary>
    private void Highlight(RectTransform selected, RectTransform unselected)
    {
        selected.transform.parent = unselected.transform.parent;
        selected.anchorMin = unselected.anchorMin;
        selected.anchorMax = unselected.anchorMax;
        selected.anchoredPosition = unselected.anchoredPosition;
    }


    /// <summary>
    /// The choice is saved to prefs and then broadcast so listeners can switch the animation right
    /// away.
    /// </summary>
    public void SelectVaultAnimation(string vault)
    {
        SoundManager.Instance.PlayBtnClickSound();
        PlayerPrefs.SetString("CurrentVault", vault);
        EventManager.Instance.VaultSelectEvent(vault);
    }

    public void SelectClimbAnimation(string climb)
    {
        SoundManager.Instance.PlayBtnClickSound();
        PlayerPrefs.SetString("CurrentClimb", climb);
        EventManager.Instance.ClimbSelectEvent(climb);
    }

    public void SelectSlideAnimation(string slide)
    {
        SoundManager.Instance.PlayBtnClickSound();
        PlayerPrefs.SetString("CurrentSlide", slide);
        EventManager.Instance.SlideSelectEvent(slide);
    }

    /// <summary>
    /// Marks only unlocked entries: it enables the button and gives its second child (index 1) the
    /// unlocked sprite at scale 1. Locked entries are left as the scene set them. The debug line is
    /// logged for the first unlocked entry only.
    /// </summary>
    void SetAnimationsUI()
    {
        bool checkForFirstTimeUnlockAnimation = true;
        for (int i = 0; i < animationsToUnlock.Length; i++)
        {
            if (PlayerPrefs.GetInt(animationsToUnlock[i]) == 1)
            {
                animationsButton[i].interactable = true;
                Component lockImg = animationsButton[i].transform.GetChild(1);
                lockImg.GetComponent<Image>().sprite = unlockedAnimSprite;
                lockImg.GetComponent<RectTransform>().localScale = Vector3.one;
                if (checkForFirstTimeUnlockAnimation)
                {
                    Debug.Log("**************** Unlock Status After: " + PlayerPrefs.GetInt(animationsToUnlock[i]));
                    checkForFirstTimeUnlockAnimation = false;
                }
            }
        }

        // Only the last entry is checked, because sequential unlocking reaches it last.
        if (PlayerPrefs.GetInt(animationsToUnlock[animationsToUnlock.Length - 1]) == 1)
        {
            watchVideoBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Unlocks by level: LevelNo 2 sets index 0 and LevelNo 7 sets index 5. LevelNo 1 or below, or
    /// 8 to 10 (index 6 or more), is out of range, and above 10 returns early, so these do nothing.
    /// It enables the button but does not swap the lock sprite.
    /// </summary>
    public void UnlockAnimation()
    {
        int levelNo = PlayerPrefs.GetInt("LevelNo");
        Debug.Log("Level Number: " + levelNo);

        if (PlayerPrefs.GetInt(animationsToUnlock[animationsToUnlock.Length - 1]) == 1)
        {
            return;
        }
        else
        {
            if (levelNo > 10)
            {
                return;
            }

            if (levelNo > 1 && levelNo - 2 < animationsToUnlock.Length)
            {
                PlayerPrefs.SetInt(animationsToUnlock[levelNo - 2], 1);
                animationsButton[levelNo - 2].interactable = true;
            }
        }
    }

    /// <summary>
    /// Unlocks the first locked entry in array order, refreshes the buttons and stops; it does
    /// nothing when all six are unlocked.
    /// </summary>
    public void UnlockNextAnimation()
    {
        for (int i = 0; i < animationsToUnlock.Length; i++)
        {
            if (PlayerPrefs.GetInt(animationsToUnlock[i]) == 0)
            {
                PlayerPrefs.SetInt(animationsToUnlock[i], 1);
                animationsButton[i].interactable = true;
                SetAnimationsUI();
                return;
            }
        }
    }

    /// <summary>
    /// Hides the unlock-game buttons, unlocks every remaining entry with a refresh after each, and
    /// records allAnimationsLock so Start hides this button on later loads.
    /// </summary>
    public void UnlockAllAnimations()
    {
        Debug.Log("Unlock All Animations");
        for (int i = 0; i < unlockGameBtn.Length; i++)
        {
            unlockGameBtn[i].SetActive(false);
        }

        for (int i = 0; i < animationsToUnlock.Length; i++)
        {
            if (PlayerPrefs.GetInt(animationsToUnlock[i]) == 0)
            {
                PlayerPrefs.SetInt(animationsToUnlock[i], 1);
                animationsButton[i].interactable = true;
                SetAnimationsUI();
            }
        }

        PlayerPrefs.SetInt("allAnimationsLock", 1);
        unlockAllAnimationsButton.SetActive(false);
    }

    public void OnBtnWatchVideo()
    {
        SoundManager.Instance.PlayBtnClickSound();
        // Requests the AllAnimations reward; if no video is available, OnVideoNotAvailable shows
        // the notice panel.
        RewardedVideo.Instance.SetRewardId((int)RewardedVideo.Rewards.AllAnimations);
        RewardedVideo.Instance.ShowVideo();
    }

    void VideoNotAvailable()
    {
        videoNotAvailablePanel.SetActive(true);
    }

    public void OnBtnOK()
    {
        SoundManager.Instance.PlayBtnClickSound();
        videoNotAvailablePanel.SetActive(false);
        Debug.Log("cancel");
    }

    /// <summary>
    /// Sets each of the three mission level counts to 5 and saves them to disk, then unlocks all
    /// animations.
    /// </summary>
    void UnlockFullGame()
    {
        PlayerPrefs.SetInt("Mission1Levels", 5);
        PlayerPrefs.SetInt("Mission2Levels", 5);
        PlayerPrefs.SetInt("Mission3Levels", 5);
        PlayerPrefs.Save();
        UnlockAllAnimations();
        for (int i = 0; i < unlockGameBtn.Length; i++)
        {
            unlockGameBtn[i].SetActive(false);
        }
        Debug.Log("Full Game Unlock");
    }

    /// <summary>
    /// Both booster counters reread their pref when the matching EventManager event fires.
    /// </summary>
    void UpdateHealthBoosters()
    {
        healthBoostersText.text = PlayerPrefs.GetInt("HealthBoosters").ToString();
    }

    void UpdateStaminaBoosters()
    {
        staminaBoostersText.text = PlayerPrefs.GetInt("StaminaBoosters").ToString();
    }

    #region Toggle Buttons
    /// <summary>
    /// The toggle value is passed straight through, so true mutes.
    /// </summary>
    public void MusicMute(bool enabled)
    {
        SoundManager.Instance.musicSource.mute = enabled;
    }

    public void SoundMute(bool enabled)
    {
        // Sound mute also covers the level-end source, so the fail and complete sounds follow the
        // sound toggle.
        SoundManager.Instance.soundSource.mute = enabled;
        SoundManager.Instance.levelEndSound.mute = enabled;
    }
    #endregion
}
