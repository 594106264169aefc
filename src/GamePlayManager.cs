/*
 * Runs one play session. On Start it reads saved preferences to choose campaign or challenge mode,
 * turns on that mode's course, moves the player to its spawn point and applies the saved ability
 * choices. Each frame, Update counts the timer down, shows it as MM:SS and raises the level-failed
 * event once it reaches zero. Handlers subscribed through EventManager react to medal and clock
 * pickups, level completion and revives. They share the timer, the timeEnd flag and the static
 * GameConstants flags that halt the countdown. On completion it updates saved score, mission
 * progress and rank.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.Linq;

public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Campaign arrays here and below (levels, playerSpawnPoints, levelsTime, LevelsNames,
    /// levelTimeBonus) are read at currentLevel - 1, so each needs one entry per level in the same
    /// order.
    /// </summary>
    public Transform[] levels;
    public Transform[] playerSpawnPoints;

    /// <summary>
    /// Indexed in parallel with challangeModeSpawnPoint by the chosen course index.
    /// </summary>
    public GameObject[] challangeModeLevel;
    public Transform[] challangeModeSpawnPoint;
    public float[] levelsTime;
    public Text medalCountText;
    public Text timeBonusText;

    public GameObject medalCollectObject;
    public GameObject timeBonusObject;

    public ParticleSystem medalCollectParticles;
    public ParticleSystem clockCollectParticles;

    public Text timeText;
    public Text levelText;
    public float[] levelTimeBonus;
    public Text levelScoreText;
    public Text medalsText;
    public Text rankText;
    public AudioClip bgMusic;
    public AudioClip levelCompleteSound;
    public GameSettings settings;

    public AudioClip medalCollectSound;
    public bool testMode;
    /// <summary>
    /// Awake assigns this, so the most recently awoken manager is the one other scripts reach.
    /// </summary>
    public static GamePlayManager Instance;
    public Text FailureText;

    [Space(20)]
    public List<string> LevelsNames;
    /// <summary>
    /// One-based; in testMode the inspector value is kept instead of the saved LevelNo.
    /// </summary>
    public int currentLevel;
    string level_name;
    int noOfMedals;
    int totalMedals;
    public float timer;
    int levelScore;
    string rank;

    /// <summary>
    /// Set when the timer runs out and cleared only by Revive; while set, Update does nothing.
    /// </summary>
    bool timeEnd;

    /// <summary>
    /// Overwritten by Revive before use, so this initial value is only a default.
    /// </summary>
    public float timeReward = 30f;

    GameObject player;

    public List<int> availablePlayableChallengerCoureses = new List<int>();
    public int challengeCourseIndex;


    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the handlers from firing while this
    /// object is inactive.
    /// </summary>
    void OnEnable()
    {
        EventManager.OnMedalCollect += MedalCollect;
        EventManager.OnClockCollect += ClockCollect;
        EventManager.OnLevelComplete += LevelComplete;
        EventManager.OnRevive += Revive;
    }
    void OnDisable()
    {
        EventManager.OnMedalCollect -= MedalCollect;
        EventManager.OnClockCollect -= ClockCollect;
        EventManager.OnLevelComplete -= LevelComplete;
        EventManager.OnRevive -= Revive;
    }
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {        
        Debug.Log("GamePlayManager===========>");

        SoundManager.Instance.PlayMusic(bgMusic);
        // The player must be found before either mode setup, because both move it to a spawn
        // point.
        player = GameObject.FindGameObjectWithTag("Player");

        totalMedals = PlayerPrefs.GetInt("Medals");

        if (PlayerPrefs.GetInt("ChallangeMode") == 1)
        {
            SetChallangeMode();
        }
        else
        {
            SetCampaignMode();
        }

        SetAnimations();


        if (Application.platform == RuntimePlatform.Android)
        {
            Ads_Analytics.Instance.HideBanner();
        }
    }

    void SetCampaignMode()
    {
        if (!testMode)
        {
            currentLevel = PlayerPrefs.GetInt("LevelNo");
        }
        level_name = ("Level_") + PlayerPrefs.GetInt("LevelNo").ToString();
        // For example, level 3 reads levelsTime[2]; a saved level of 0 or one beyond the arrays
        // would fall outside every array.
        timer = levelsTime[currentLevel - 1];
        levelText.text = LevelsNames[currentLevel - 1];

        // All levels are hidden first so that only the selected one stays active.
        foreach (Transform t in levels)
        {
            t.gameObject.SetActive(false);
        }
        levels[currentLevel - 1].gameObject.SetActive(true);
        player.transform.position = playerSpawnPoints[currentLevel - 1].position;
        player.transform.rotation = playerSpawnPoints[currentLevel - 1].rotation;
    }

    void SetChallangeMode()
    {
        // A fixed 480 seconds, regardless of level.
        timer = 480;
        levelText.text = "Challenge Mode";

        foreach (Transform t in levels)
        {
            t.gameObject.SetActive(false);
        }

        // Leaves out the course played last time, so the same course is not picked twice in a row.
        // With four courses and last index 2, the pick comes from 0, 1 and 3. At least two courses
        // are needed, or the list is empty.
        for (int i = 0; i < challangeModeLevel.Length; i++)
        {
            if (i != GameConstants.currentChallengeCourseIndex)
            {
                availablePlayableChallengerCoureses.Add(i);
            }
        }

        // The integer overload of Random.Range excludes its upper bound, so every list position
        // can be chosen.
        challengeCourseIndex = availablePlayableChallengerCoureses[UnityEngine.Random.Range(0, availablePlayableChallengerCoureses.Count)];

        // Stored statically so the next challenge run excludes this course.
        GameConstants.currentChallengeCourseIndex = challengeCourseIndex;


        challangeModeLevel[challengeCourseIndex].SetActive(true);


        player.transform.position = challangeModeSpawnPoint[challengeCourseIndex].position;
        player.transform.rotation = challangeModeSpawnPoint[challengeCourseIndex].rotation;
    }
    void Update()
    {
        // Either outcome freezes the countdown.
        if ((GameConstants.LevelFailed || GameConstants.LevelComplete))
            return;

        if (timeEnd) return;
        if (timer <= 0 && !GameConstants.LevelComplete)
        {
            // Latched before raising the event so that failure is reported only once.
            timeEnd = true;
            EventManager.Instance.LevelFailedEvent();
            FailureText.text = "You Have Run Out Of Time...";
        }
        else
        {
            timer = timer - Time.deltaTime;

            // For example, timer 125.7 gives minutes 2 and seconds 5, shown as "02:05".
            int minutes = (int)Mathf.Floor(timer / 60);
            int seconds = (int)(timer % 60);
            timeText.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
        }
    }

    void MedalCollect()
    {
        SoundManager.Instance.PlayOneShot(medalCollectSound);
        medalCollectParticles.Play();

        // noOfMedals counts this session only, while the saved Medals total is bumped immediately.
        noOfMedals++;
        totalMedals = PlayerPrefs.GetInt("Medals");
        PlayerPrefs.SetInt("Medals", totalMedals + 1);

        StartCoroutine("MedalCollectCoroutine");
    }

    IEnumerator MedalCollectCoroutine()
    {
        medalCollectObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        // The counter changes only after the half-second pickup display.
        medalCountText.text = noOfMedals.ToString();
        medalCollectObject.SetActive(false);
    }

    void ClockCollect()
    {

        clockCollectParticles.Play();

        StartCoroutine("ClockCollectCoroutine");
    }

    IEnumerator ClockCollectCoroutine()
    {
        timeBonusObject.SetActive(true);
        // The bonus is taken from the current level's entry, in challenge mode too.
        timeBonusText.text = "+" + levelTimeBonus[currentLevel - 1];
        yield return new WaitForSeconds(0.5f);

        // The time is added after the 0.5 s display, not at pickup.
        timer = timer + levelTimeBonus[currentLevel - 1];
        timeBonusObject.SetActive(false);
    }
    void LevelComplete()
    {
        print("Unity: In GamePlayManager  Level is completed..");
        SoundManager.Instance.PlayLevelEndSound(levelCompleteSound);
        GameConstants.LevelComplete = true;
        // For example, level 4 scores 400; challenge mode overrides this with a flat 3500.
        levelScore = currentLevel * 100;

        if (PlayerPrefs.GetInt("ChallangeMode") == 1)
        {
            levelScore = 3500;
        }
        levelScoreText.text = levelScore.ToString();
        medalsText.text = noOfMedals.ToString();

        // Added before any unlock, so UpdateRank sees the new total.
        PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + levelScore);
        totalMedals = PlayerPrefs.GetInt("Medals");
        var missionLevelString = "Mission1Levels";
        var LevelNo = PlayerPrefs.GetInt("LevelNo");


        rankText.text = PlayerPrefs.GetString("Rank");

        if (PlayerPrefs.GetInt("ChallangeMode") == 1)
        {
            rankText.text = PlayerPrefs.GetString("Rank");
            return;
        }

        // Each mission counter stores the next level within that mission. Finishing level 3 with
        // Mission1Levels at 3 unlocks a level and moves the counter to 4; replaying an earlier
        // level does not match. Levels 5, 10 and 15 fall outside every range here.
        if (LevelNo < 5 && PlayerPrefs.GetInt(missionLevelString) == LevelNo)
        {
            UnlockNextLevel();
            PlayerPrefs.SetInt(missionLevelString, PlayerPrefs.GetInt(missionLevelString) + 1);
        }

        // Mission 2 counts from level 6, so level 7 needs Mission2Levels equal to 2.
        if ((LevelNo < 10) && LevelNo > 5 && PlayerPrefs.GetInt("Mission2Levels") == (LevelNo - 5))
        {
            UnlockNextLevel();
            PlayerPrefs.SetInt("Mission2Levels", PlayerPrefs.GetInt("Mission2Levels") + 1);
        }

        if ((LevelNo < 15) && (LevelNo > 10) && PlayerPrefs.GetInt("Mission3Levels") == (LevelNo - 10))
        {
            UnlockNextLevel();
            PlayerPrefs.SetInt("Mission3Levels", PlayerPrefs.GetInt("Mission3Levels") + 1);
        }

        // Medal totals open missions 2 and 3 by setting their counters to 1. Because of else-if,
        // with 50+ medals and mission 2 still closed, only mission 2 opens on this completion.
        if (totalMedals >= 25 && PlayerPrefs.GetInt("Mission2Levels") == 0)
        {
            PlayerPrefs.SetInt("Mission2Levels", 1);

        }
        else if (totalMedals >= 50 && PlayerPrefs.GetInt("Mission3Levels") == 0)
        {
            PlayerPrefs.SetInt("Mission3Levels", 1);

        }

        GamePlayUIManager.Instance.LevelComplete();

        // Any exception from the leaderboard call is swallowed; the UI has already been told about
        // completion.
        try
        {
            PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID_PLACEHOLDER", levelScore);
        }
        catch
        {
            return;
        }
    }

    void UnlockNextLevel()
    {
        // Raises the count of opened levels by one for each unlock.
        PlayerPrefs.SetInt("LevelOpened", PlayerPrefs.GetInt("LevelOpened") + 1);
        UpdateRank();
        settings.UnlockAnimation();
    }
    /// <summary>
    /// Thresholds are tested in ascending order and the last match wins. For example, 2500 gives
    /// "Staff Sergeant". Below 100 nothing matches and rank keeps whatever the field already held.
    /// </summary>
    void UpdateRank()
    {
        int Totalscore = PlayerPrefs.GetInt("TotalScore");
        if (Totalscore >= 100)
        {
            rank = "Recruit";
        }
        if (Totalscore >= 300)
        {
            rank = "Private";
        }
        if (Totalscore >= 600)
        {
            rank = "Specialist";
        }
        if (Totalscore >= 1000)
        {
            rank = "Corporal";
        }
        if (Totalscore >= 1500)
        {
            rank = "Sergeant";
        }
        if (Totalscore >= 2100)
        {
            rank = "Staff Sergeant";
        }
        if (Totalscore >= 2800)
        {
            rank = "Master Sergeant";
        }
        if (Totalscore >= 3600)
        {
            rank = "First Sergeant";
        }
        if (Totalscore >= 4500)
        {
            rank = "Sergeant Major";
        }
        if (Totalscore >= 5500)
        {
            rank = "Command Sergeant Major";
        }
        if (Totalscore >= 6600)
        {
            rank = "Sergeant Major of Army";
        }
        if (Totalscore >= 7800)
        {
            rank = "Second Lieutenant";
        }
        if (Totalscore >= 9100)
        {
            rank = "First Lieutenant";
        }
        if (Totalscore >= 10500)
        {
            rank = "Captain";
        }
        if (Totalscore >= 12000)
        {
            rank = "Major";
            // Requested on every unlock once the score reaches 12000, not only the first time.
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
        }
        rankText.text = rank;
        PlayerPrefs.SetString("Rank", rank);
    }

    /// <summary>
    /// Vault, climb and slide choices are passed on as events carrying the saved name, while
    /// landing, crouch, run and jump call Abilities directly. Saved strings other than the listed
    /// pairs are ignored.
    /// </summary>
    void SetAnimations()
    {
        Abilities ability = FindObjectOfType<Abilities>();
        if (PlayerPrefs.HasKey("CurrentVault"))
        {
            EventManager.Instance.VaultSelectEvent(PlayerPrefs.GetString("CurrentVault"));
        }
        if (PlayerPrefs.HasKey("CurrentLand"))
        {
            if (PlayerPrefs.GetString("CurrentLand") == "HeroicLanding")
            {
                ability.LandRoll(true);
            }
            else if (PlayerPrefs.GetString("CurrentLand") == "DefaultLanding")
            {
                ability.LandRoll(false);
            }
        }
        if (PlayerPrefs.HasKey("CurrentClimb"))
        {
            EventManager.Instance.ClimbSelectEvent(PlayerPrefs.GetString("CurrentClimb"));
        }
        if (PlayerPrefs.HasKey("CurrentCrouch"))
        {
            if (PlayerPrefs.GetString("CurrentCrouch") == "SpeedCrouch")
            {
                ability.SpeedCrouch(true);
            }
            else if (PlayerPrefs.GetString("CurrentCrouch") == "DefaultCrouch")
            {
                ability.SpeedCrouch(false);
            }
        }
        if (PlayerPrefs.HasKey("CurrentRun"))
        {
            if (PlayerPrefs.GetString("CurrentRun") == "FastRun")
            {
                ability.FastRun();
            }
            else if (PlayerPrefs.GetString("CurrentRun") == "DefaultRun")
            {
                ability.SlowRun();
            }
        }
        if (PlayerPrefs.HasKey("CurrentJump"))
        {
            if (PlayerPrefs.GetString("CurrentJump") == "HighJump")
            {
                ability.HighJump(true);
            }
            else if (PlayerPrefs.GetString("CurrentJump") == "DefaultJump")
            {
                ability.HighJump(false);
            }
        }
        if (PlayerPrefs.HasKey("CurrentSlide"))
        {
            EventManager.Instance.SlideSelectEvent(PlayerPrefs.GetString("CurrentSlide"));
        }
    }


    void Revive()
    {
        // Acts only after a timeout; a revive after any other failure leaves the timer alone.
        if (timeEnd)
        {
            timer = 0;
            // Half of this level's time, read at currentLevel - 1 as at level start; a 120 s entry
            // gives 60 s.
            timeReward = levelsTime[currentLevel - 1] / 2f;
            // The timer was zeroed first, so it now equals exactly the reward.
            timer += timeReward;
            GameConstants.LevelFailed = false;
            timeEnd = false;
            // Restores normal game speed so play resumes.
            Time.timeScale = 1;
            SoundManager.Instance.PlayMusic(bgMusic);

            // Raises health to at least 50 and sets the bar to half to match.
            if (PlayerHealth.Instance.health < 50)
            {
                PlayerHealth.Instance.health = 50;
                PlayerHealth.Instance.healthBar.fillAmount = 0.5f;
            }
        }
    }
}
