/*
 * Runs the gameplay scene through Game.Play with seeded prefs. Game time advances through
 * Player.Wait, and Game.Do sends commands such as touch, click and tap; the tests then check HUD
 * text, active objects, saved prefs, Time.timeScale and log lines. Several tests call Play a
 * second time. Each call resets the engine and the captured output, so the second part starts
 * fresh and sees only the prefs passed to it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    // Job 16: the saved level at its spawn point with its time and name, music, tutorial, saved choices applied.
    [Fact]
    public void CampaignLevelStartsAtItsSpawnWithSavedChoices()
    {
        // Each saved choice names the obstacle child or animator setting it should select, and the
        // assertions below check each one.
        Game.Play("LevelNo=1,CurrentVault=DashVault,CurrentSlide=LongSlide,CurrentClimb=CatClimb,CurrentRun=FastRun,CurrentJump=HighJump");
        Assert.Equal("Level 1", Game.Text("Canvas/Level"));
        Assert.Equal("01:59", Game.Text("Canvas/Time"));
        Assert.Contains("[audio] MusicSource plays GamePlayMusic", Game.Log);
        Assert.True(Game.Active("Canvas/Tutorial"));
        // Filters the six vault variants down to the active ones, so DashVault must be the only
        // one on.
        Assert.Equal(new[] { "DashVault" }, new[] { "Vault", "SpeedVault", "KongVault", "DashVault", "FrontFlipVault", "LongJumpVault" }.Where(n => Game.Active("Levels/Level_1/Hurdle/" + n)));
        Assert.True(Game.Active("Levels/Level_1/Slide/LongSlide") && !Game.Active("Levels/Level_1/Slide/ShortSlide"));
        Assert.True(Game.Active("Levels/Level_1/ShortClimb/CatClimb"));
        // FastRun shows as layer 1 at full weight and HighJump as an animator bool, as
        // AbilityButtons also checks.
        Assert.Equal(1, Game.Animator.GetLayerWeight(1));
        Assert.True(Game.Animator.GetBool("HighJump"));

        Game.Play("LevelNo=4");
        // Of the fifteen level roots, only Level_4 is active.
        Assert.Equal(new[] { "Level_4" }, Enumerable.Range(1, 15).Select(n => "Level_" + n).Where(n => Game.Active("Levels/" + n)));
        Assert.Equal(30, Game.Obj("Player").transform.position.z);
        Assert.Equal("02:29", Game.Text("Canvas/Time"));
    }

    // Job 17: 480 s on a random course other than the last one played.
    [Fact]
    public void ChallengeRunAvoidsLastCourse()
    {
        Game.Play("ChallangeMode=1");
        Assert.Equal("Challenge Mode", Game.Text("Canvas/Level"));
        Assert.Equal("07:59", Game.Text("Canvas/Time"));
        int first = GameConstants.currentChallengeCourseIndex;
        Assert.True(Game.Active("Levels/Challenge_" + (first + 1)) && !Game.Active("Levels/Level_1"));
        Game.Do("click Pause", "click Restart", "wait 0.1");
        // With two courses, a restart must pick the other one: a first index of 0 gives 1 and 1
        // gives 0, hence 1 - first. Challenge_ numbers are the index plus one, hence 2 - first.
        Assert.Equal(1 - first, GameConstants.currentChallengeCourseIndex);
        Assert.True(Game.Active("Levels/Challenge_" + (2 - first)));
    }

    // Job 18: at 0 the level fails, time freezes for the 10 s continue countdown, then fail analytics; Cancel.
    [Fact]
    public void TimeOutFailsAfterContinueCountdown()
    {
        Game.Play("LevelNo=2");
        // Enough game time for the level's clock to run out.
        Player.Wait(130.1f);
        Assert.Equal("You Have Run Out Of Time...", Game.Text("Canvas/FailureText"));
        Assert.Contains("[audio] LevelEndSound plays LevelFail", Game.Log);
        // Time.timeScale 0 freezes the game, yet the continue countdown below still advances under
        // Player.Wait.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Active("Canvas/RewardedVideoPanel/TimerPanel"));
        string time = Game.Text("Canvas/Time");
        Player.Wait(5);
        // xUnit rounds both values to one decimal place, so any fill from about 0.45 to 0.55
        // passes, which is halfway through a 10 s countdown.
        Assert.Equal(0.5f, Game.Get<Image>("Canvas/RewardedVideoPanel/TimerPanel/Fill").fillAmount, 1);
        Player.Wait(5.1f);
        Assert.False(Game.Active("Canvas/RewardedVideoPanel/TimerPanel"));
        // The clock text is the same after the whole countdown, which shows the game timer stayed
        // frozen.
        Assert.Equal(time, Game.Text("Canvas/Time"));
        // Cancel after the countdown leads to the failed dialog and closes the video panel.
        Game.Do("click Cancel");
        Assert.True(Game.Active("Canvas/Level Failed Dialogue"));
        Assert.False(Game.Active("Canvas/RewardedVideoPanel"));
    }

    // Job 19: a video after the time-out gives half the level's time and at least half health.
    [Fact]
    public void ContinueByVideoRevives()
    {
        Game.Play("LevelNo=5");
        // Health is set below half before the time-out, so the revive must raise it: 20 becomes
        // 50, and the bar reads 0.5.
        PlayerHealth.Instance.health = 20;
        Player.Wait(160.1f);
        Game.Do("click WatchVideo", "wait 1");
        Assert.Equal("01:18", Game.Text("Canvas/Time"));
        Assert.Equal(50, PlayerHealth.Instance.health);
        Assert.Equal(0.5f, PlayerHealth.Instance.healthBar.fillAmount);
        // The revive also undoes the time-out's freeze: time scale goes back to 1, the panel
        // closes and the music is unmuted.
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Active("Canvas/RewardedVideoPanel"));
        Assert.False(SoundManager.Instance.musicSource.mute);

        Game.Play("ChallangeMode=1");
        Player.Wait(480.1f);
        Game.Do("click WatchVideo", "wait 1");
        Assert.Equal("00:58", Game.Text("Canvas/Time"));
    }

    // Job 20: a medal adds one with its popup; a clock adds the level's bonus after 0.5 s.
    [Fact]
    public void MedalAndClockPickups()
    {
        Game.Play("LevelNo=1,Medals=3");
        // Medals=3 plus one pickup gives a saved 4, while MedalCount below shows 1, so the HUD
        // does not show the saved total.
        Game.Do("touch Medal", "wait 0.1");
        Assert.True(Game.Active("Canvas/MedalPopup"));
        Assert.Equal(4, Game.Pref("Medals"));
        Assert.False(Game.Obj("Levels/Level_1/Medal").activeSelf);
        // By 0.6 s after the touch, the count is shown and the popup has gone.
        Game.Do("wait 0.5");
        Assert.Equal("1", Game.Text("Canvas/MedalCount"));
        Assert.False(Game.Active("Canvas/MedalPopup"));

        // The bonus text is already up 0.2 s after the touch, but the time itself is added only at
        // 0.5 s.
        Game.Do("touch Clock", "wait 0.2");
        Assert.Equal("+10", Game.Text("Canvas/TimeBonus/Text"));
        // Read at 0.2 s, before the bonus lands. The 0.4 s wait crosses the 0.5 s mark, so the
        // timer should be 10 higher less the 0.4 s that ran, checked to one decimal.
        float before = GamePlayManager.Instance.timer;
        Game.Do("wait 0.4");
        Assert.Equal(before + 10 - 0.4f, GamePlayManager.Instance.timer, 1);
    }

    // Job 21: score, total, rank, next level and animation unlocked, results, reports; every third level pauses.
    [Fact]
    public void LevelCompleteScoresAndUnlocks()
    {
        // TotalScore 250 plus this level's 200 gives 450. Mission1Levels goes from 2 to 3 to open
        // the next level, and SpeedVault is set to 1 as the unlocked animation.
        Game.Play("LevelNo=2,Mission1Levels=2,TotalScore=250");
        Game.Do("touch Finish", "wait 1.5");
        Assert.True(Game.Active("Canvas/GameCompleteDailogue"));
        Assert.Equal(new[] { "200", "Private" }, new[] { "Score", "Rank" }.Select(n => Game.Text("Canvas/GameCompleteDailogue/BG/" + n)));
        Assert.Equal(new[] { 450, 3, 1 }, new[] { "TotalScore", "Mission1Levels", "SpeedVault" }.Select(Game.Pref));
        Assert.Equal("Private", PlayerPrefs.GetString("Rank"));
        // Log lines come from the captured console output, so these strings must match the game's
        // prints exactly.
        Assert.Contains("[social] report score 200 to LEADERBOARD_ID_PLACEHOLDER", Game.Log);
        Assert.Equal(1, Time.timeScale);

        // Level 3 is a third level, so finishing it leaves the game paused at time scale 0, unlike
        // level 2 above.
        Game.Play("LevelNo=3,Mission1Levels=3");
        Game.Do("touch Finish", "wait 1.5");
        Assert.Equal(0, Time.timeScale);
    }

    // Job 22: pause, resume, restart, main menu; next, rate us, no, continue; next after level 15.
    [Fact]
    public void PauseAndResultButtons()
    {
        Game.Play("LevelNo=1");
        Game.Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        // Pausing also sets the static Paused flag and turns off the camera's AudioListener;
        // Resume turns it back on.
        Assert.True(GameConstants.Paused && !Game.Get<AudioListener>("Main Camera").enabled);
        Game.Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Active("Canvas/PauseDialogue"));
        Assert.True(Game.Get<AudioListener>("Main Camera").enabled);
        // Two seconds of play come first, so a clock back at 01:59 shows that Restart reset it.
        Game.Do("wait 2", "click Pause", "click Restart", "wait 0.1");
        Assert.Equal("01:59", Game.Text("Canvas/Time"));
        Assert.True(Game.Get<AudioListener>("Main Camera").enabled);
        // Leaving to the main menu from pause must not leave the listener off.
        Game.Do("click Pause", "click MainMenu", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Game.Get<AudioListener>("Main Camera").enabled);

        Game.Play("LevelNo=1");
        // Rate opens the rating dialog, and RateUs logs the store page being opened and returns to
        // the results.
        Game.Do("touch Finish", "wait 1.5", "click Rate");
        Game.Do("click RateUs");
        Assert.Contains("[application] open https://play.google.com/store/apps/details?id=", Game.Log);
        Assert.True(Game.Active("Canvas/GameCompleteDailogue"));
        // No closes only the rating dialog and leaves the results up.
        Game.Do("click Rate", "click No");
        Assert.True(Game.Active("Canvas/GameCompleteDailogue") && !Game.Active("Canvas/RateUsDialogue"));
        Game.Do("click Continue");
        Assert.False(Game.Active("Canvas/GameCompleteDailogue"));
        // A second finish in the same run, after which Next loads level 2.
        Game.Do("touch Finish", "wait 1.5", "click Next", "wait 0.1");
        Assert.Equal("Level 2", Game.Text("Canvas/Level"));

        Game.Play("LevelNo=15");
        // Next after the last level, 15, goes to the main menu, where exactly one EventManager
        // must exist, so returning leaves no duplicate.
        Game.Do("touch Finish", "wait 1.5", "click Next", "wait 0.2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Single(Object.FindObjectsOfType<EventManager>());
    }

    // Job 23: the overlay's hint, and the controls after a tap; past level 1 the controls at once.
    [Fact]
    public void GameplayTutorialShowsControlsAfterTap()
    {
        Game.Play("LevelNo=1");
        // Before the first tap only the tutorial overlay is up; the controls and joystick stay
        // hidden.
        Assert.False(Game.Active("Canvas/Controls") || Game.Active("Canvas/JS"));
        Assert.True(Game.Active("Canvas/Tutorial/Hint/Arrow"));
        Game.Do("wait 1");
        Assert.True(Game.Get<Text>("Canvas/Tutorial/Hint").enabled && Game.Get<Animator>("Canvas/Tutorial/Hint/Hand").enabled);
        // A tap and 1.6 s close the tutorial and bring up the controls, and ObstacleTests uses the
        // same pair to get past it.
        Game.Do("tap", "wait 1.6");
        Assert.False(Game.Active("Canvas/Tutorial"));
        Assert.True(Game.Active("Canvas/Controls") && Game.Active("Canvas/JS") && Game.Active("Canvas/JS_Text"));
        // Obj still reaches the hand under the hidden overlay to read its scale.
        Assert.Equal(0.6f, Game.Obj("Canvas/Tutorial/Hint/Hand").transform.localScale.x);

        // Past level 1, the controls are up at once and there is no overlay.
        Game.Play("LevelNo=2");
        Assert.True(Game.Active("Canvas/Controls") && !Game.Active("Canvas/Tutorial"));
    }
}
