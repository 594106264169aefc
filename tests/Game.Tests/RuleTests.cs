/*
 * Checks game rules through the public game flow. Each case writes its starting state as a
 * comma-separated pref string, drives one event, and then reads prefs or UI text back. Complete
 * and Missions are the shared helpers: one plays a level and fires the completion event, the other
 * reads the three mission counters in forest, desert, snow order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Fires LevelCompleteEvent directly after Game.Play, so no finishing input is needed and the
    /// result depends only on the given prefs.
    /// </summary>
    static void Complete(string prefs)
    {
        Game.Play(prefs);
        EventManager.Instance.LevelCompleteEvent();
    }

    static int[] Missions() { return new[] { "Mission1Levels", "Mission2Levels", "Mission3Levels" }.Select(Game.Pref).ToArray(); }

    // GamePlayManager: only the furthest level unlocks; desert opens at 25 medals, snow at 50, one a completion.
    [Fact]
    public void MissionUnlocksOnCompletion()
    {
        // Level 1 with three forest levels open leaves the counts unchanged and LevelOpened at 0.
        Complete("LevelNo=1,Mission1Levels=3");
        Assert.Equal(new[] { 3, 0, 0 }, Missions());
        Assert.Equal(0, Game.Pref("LevelOpened"));
        // Level 7 is the furthest desert level here, so desert goes from 2 to 3.
        Complete("LevelNo=7,Mission1Levels=5,Mission2Levels=2");
        Assert.Equal(new[] { 5, 3, 0 }, Missions());
        Complete("LevelNo=12,Mission1Levels=5,Mission2Levels=5,Mission3Levels=2");
        Assert.Equal(new[] { 5, 5, 3 }, Missions());
        // Forest is full, so 25 medals open the first desert level.
        Complete("LevelNo=5,Mission1Levels=5,Medals=25");
        Assert.Equal(new[] { 5, 1, 0 }, Missions());
        // With 50 medals and desert still at 0, only desert opens, so one area opens per
        // completion.
        Complete("LevelNo=5,Mission1Levels=5,Medals=50");
        Assert.Equal(new[] { 5, 1, 0 }, Missions());
        // Desert already has a level, so 50 medals now open snow.
        Complete("LevelNo=5,Mission1Levels=5,Mission2Levels=1,Medals=50");
        Assert.Equal(new[] { 5, 1, 1 }, Missions());
        // In challenge mode no mission counter moves, but the score still adds up to 3500.
        Complete("LevelNo=1,ChallangeMode=1");
        Assert.Equal(new[] { 0, 0, 0 }, Missions());
        Assert.Equal(3500, Game.Pref("TotalScore"));
    }

    // UpdateRank: the last threshold met wins; Major reports the achievement.
    [Fact]
    public void RankFollowsTotalScore()
    {
        // Each score is checked from a fresh run and must give the last rank whose threshold it
        // reaches.
        foreach (var (score, rank) in new[] { (0, "Recruit"), (2050, "Staff Sergeant"), (2700, "Master Sergeant"), (11900, "Major") })
        {
            Complete("LevelNo=1,Mission1Levels=1,TotalScore=" + score);
            Assert.Equal(rank, PlayerPrefs.GetString("Rank"));
        }
        // Reaching Major must also report full progress on the achievement.
        Assert.Contains("[social] report progress 100 on ACHIEVEMENT_ID_PLACEHOLDER", Game.Log);
    }

    // LevelSelection.UnlockNextLevel: one level a call, forest first, then desert, then snow, each capped at 5.
    [Fact]
    public void NextLevelOverflowsIntoNextArea()
    {
        // Each before/after pair is forest, desert, snow. When everything is at 5, nothing
        // changes.
        foreach (var (before, after) in new[] { ("4,0,0", "5,0,0"), ("5,0,0", "5,1,0"), ("5,4,0", "5,5,0"), ("5,5,4", "5,5,5"), ("5,5,5", "5,5,5") })
        {
            int[] counts = before.Split(',').Select(int.Parse).ToArray();
            Game.Start("Mission1Levels=" + counts[0] + ",Mission2Levels=" + counts[1] + ",Mission3Levels=" + counts[2]);
            // Opens level selection so that LevelSelection is live when the unlock event fires.
            Game.Do("click Play", "click Select", "click Select");
            EventManager.Instance.LevelUnlockEvent();
            Assert.Equal(after, string.Join(",", Missions()));
        }
    }

    // GameSettings.UnlockAnimation: level n unlocks animation n - 1 up to level 7, none past 10 or once all are open.
    [Fact]
    public void AnimationUnlockByLevel()
    {
        string[] animations = { "SpeedVault", "KongVault", "DashVault", "FrontFlipVault", "LongJumpVault", "HeroicLand" };
        // Level 9 unlocks nothing, and an already-open HeroicLand stays the only one set.
        foreach (var (prefs, unlocked) in new[] { ("LevelNo=1", ""), ("LevelNo=2", "SpeedVault"), ("LevelNo=7", "HeroicLand"), ("LevelNo=9", ""), ("LevelNo=3,HeroicLand=1", "HeroicLand") })
        {
            Game.Play(prefs);
            GamePlayManager.Instance.settings.UnlockAnimation();
            // Lists the animations whose pref is 1, in array order, for comparison.
            Assert.Equal(unlocked, string.Join(",", animations.Where(a => Game.Pref(a) == 1)));
        }
    }

    // The countdown shows mm:ss with the seconds truncated.
    [Fact]
    public void CountdownFormat()
    {
        Game.Play("LevelNo=1");
        // Each timer is one frame above its target, so after the 1/30 s frame, 125.7 shows 02:05,
        // 60 shows 01:00, and 9.99 drops to about 9.96 and shows 00:09.
        foreach (var (timer, text) in new[] { (125.7f + 1 / 30f, "02:05"), (60f + 1 / 30f, "01:00"), (9.99f, "00:09") })
        {
            GamePlayManager.Instance.timer = timer;
            Engine.Frame(1 / 30f);
            Assert.Equal(text, Game.Text("Canvas/Time"));
        }
    }

    // YAdsController.Rate passes a percentage rate that many times in 100: 0 never, 100 always.
    [Fact]
    public void AdRateIsAPercentage()
    {
        var draws = Enumerable.Range(0, 2000);
        Assert.DoesNotContain(draws, i => YAdsController.Rate(0));
        Assert.All(draws, i => Assert.True(YAdsController.Rate(100)));
        int passed = draws.Count(i => YAdsController.Rate(50));
        // 2000 draws at 50 give about 1000 passes, and the range allows 150 either way.
        Assert.InRange(passed, 850, 1150);
    }

    // EventManager and AdsPlugin keep the first instance; a later copy destroys its own object.
    [Fact]
    public void SingletonsKeepTheFirstInstance()
    {
        // Starts from an empty scene so that no manager exists before the test adds them.
        Engine.Reset();
        Engine.AddScene("Empty", () => { });
        Engine.LoadFirstScene();
        Assert.Null(AdsPlugin.Instance);
        var first = new GameObject("First");
        first.AddComponent<EventManager>();
        var found = first.AddComponent<AdsPlugin>();
        Assert.Equal(found, AdsPlugin.Instance);
        var copy = new GameObject("Copy");
        copy.AddComponent<EventManager>();
        copy.AddComponent<AdsPlugin>();
        // One frame lets the duplicate's destruction take effect.
        Engine.Frame(0);
        // Unity's bool conversion on a destroyed object is false, so this checks that the whole
        // copy object is gone.
        Assert.False(copy);
        Assert.True(first);
        Assert.Equal(first, EventManager.Instance.gameObject);
        Assert.Equal(found, AdsPlugin.Instance);
    }
}
