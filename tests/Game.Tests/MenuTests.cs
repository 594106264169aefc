/*
 * Drives the main menu scene from Game.Start through clicks and checks what each screen shows,
 * which prefs change and how the sound sources mute. The constants are path prefixes ending in a
 * slash, so child names can be appended. The settings, mission and level screens all sit under
 * Canvas/SelectionScreen. Some tests call Start again to check a second setup from a fresh state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    const string Settings = "Canvas/SelectionScreen/GameSettings/";
    const string Levels = "Canvas/SelectionScreen/LevelSelection/";
    const string Vaults = Settings + "AllPanels/AnimationsPanel/AnimationsPack/Vaults/";

    // Job 5: music, hidden store, social and unlock buttons, Play centred, Sound and Music moved, Panel removed.
    [Fact]
    public void MainMenuOpensWithMusicAndHiddenButtons()
    {
        Game.Start();
        Assert.Contains("[audio] MusicSource plays MenuMusic", Game.Log);
        // Each of these main-menu buttons must be inactive in the hierarchy.
        Assert.All(new[] { "MoreApps", "Restore", "RemoveAds", "Achievement", "LeaderBoard", "PrivacyPolicy" }, n => Assert.False(Game.Active("Canvas/MainMenu/" + n)));
        Assert.Equal(0, Game.Get<RectTransform>("Canvas/MainMenu/Play").anchoredPosition.x);
        // The null-conditional with false treats a missing object as inactive, so each unlock
        // button may be either absent or switched off.
        Assert.All(new[] { "ModeSelection/UnLockFullGame", "MissionSelection/UnLockFullGame (1)", "LevelSelection/UnLockFullGame (2)", "GameSettings/UnLockFullGame" },
            n => Assert.False(Game.Obj("Canvas/SelectionScreen/" + n)?.activeSelf ?? false));
        // Sound sits 200 units left of Music, which is at 0.
        Assert.Equal(-200, Game.Obj(Settings + "Sound").transform.localPosition.x);
        Assert.Equal(0, Game.Obj(Settings + "Music").transform.localPosition.x);
        Assert.False(Game.Obj(Settings + "Store").activeSelf);
        // Null from Obj means the Panel child no longer exists at all, not just that it is
        // inactive.
        Assert.Null(Game.Obj(Levels + "Panel"));
    }

    // Job 6: Exit opens the dialog, No closes it, Yes quits.
    [Fact]
    public void ExitDialogClosesOrQuits()
    {
        Game.Start();
        // The dialog is opened again after No, so Yes is tested on a fresh open.
        Game.Do("click Exit", "click No");
        Assert.False(Game.Active("Canvas/ExitPanel"));
        Assert.True(Game.Active("Canvas/MainMenu"));
        Game.Do("click Exit", "click Yes");
        Assert.True(Engine.QuitRequested);
    }

    // Job 7: the menu's video earns a medal; without a video the not-available panel, and its cancel.
    [Fact]
    public void MenuVideoEarnsMedalOrShowsNotAvailable()
    {
        Game.Start();
        // With the default Reply of -1 a video is available, and watching it raises Medals from 0
        // to 1 along with the menu's count text.
        Game.Do("click WatchVideo");
        Assert.Equal(1, Game.Pref("Medals"));
        Assert.Equal("1", Game.Text("Canvas/MainMenu/Medals"));
        Assert.True(Game.Active("Canvas/ExitPanel"));

        // Set before Start, so the request made during start-up gets this body, and Start's wait
        // loop looks for this same text. The finally block puts back -1 for later tests even if an
        // assertion fails.
        Game.Reply = "100,0,100,100,100";
        try
        {
            Game.Start();
            Game.Do("click WatchVideo");
            Assert.Equal(0, Game.Pref("Medals"));
            Assert.True(Game.Active("Canvas/VideoNotAvailablePanel"));
            Game.Do("click Cancel");
            Assert.False(Game.Active("Canvas/VideoNotAvailablePanel"));
        }
        finally
        {
            Game.Reply = "-1";
        }
    }

    // Job 8: MySettings buttons mute and swap sprites, the toggles mute, muted music stays muted after a level's end.
    [Fact]
    public void MusicAndSoundSwitchesMute()
    {
        Game.Start();
        var sound = SoundManager.Instance;
        // Music and Sound are switched off, which mutes their sources; Sound mutes both
        // soundSource and levelEndSound, and each button's sprite changes.
        Game.Do("click Settings", "click Music", "click Sound");
        Assert.True(sound.musicSource.mute);
        Assert.True(sound.soundSource.mute && sound.levelEndSound.mute);
        Assert.Equal("MusicOff", Game.Get<Image>(Settings + "Music").sprite.name);
        Assert.Equal("SoundOff", Game.Get<Image>(Settings + "Sound").sprite.name);
        // With music muted by the setting, the level-end sound followed by MuteMusic(false) must
        // not unmute it.
        sound.PlayLevelEndSound(null);
        sound.MuteMusic(false);
        Assert.True(sound.musicSource.mute);

        // Music turns back on. Sound and then SoundToggle switch sound twice, so it ends muted
        // again.
        Game.Do("click Music", "click Sound", "click SoundToggle");
        Assert.False(sound.musicSource.mute);
        Assert.Equal("MusicOn", Game.Get<Image>(Settings + "Music").sprite.name);
        Assert.True(sound.soundSource.mute && sound.levelEndSound.mute);
        // Two clicks of MusicToggle leave music as it was, unmuted.
        Game.Do("click MusicToggle", "click MusicToggle");
        Assert.False(sound.musicSource.mute);
    }

    // Job 9: medals, score and rank; campaign goes on to the areas, challenge loads the gameplay.
    [Fact]
    public void ModeSelectionShowsProgressAndStartsChallenge()
    {
        // Medals 4 and TotalScore 700 give the rank RECRUIT on the mode screen.
        Game.Start("Medals=4,TotalScore=700");
        Game.Do("click Play");
        Assert.Equal(new[] { "4", "700", "RECRUIT" }, new[] { "Medals", "Score", "Rank" }.Select(n => Game.Text("Canvas/SelectionScreen/ModeSelection/" + n)));
        // Choosing challenge and then Select loads the gameplay scene in challenge mode.
        Game.Do("click Challenge", "click Select", "wait 0.1");
        Assert.Equal("GamePlayNew", Application.loadedLevelName);
        Assert.Equal("Challenge Mode", Game.Text("Canvas/Level"));

        Game.Start();
        // Campaign saves ChallangeMode 0 and moves on to the area screen instead of loading a
        // level.
        Game.Do("click Play", "click Campaign", "click Select");
        Assert.Equal(0, Game.Pref("ChallangeMode"));
        Assert.True(Game.Active("Canvas/SelectionScreen/MissionSelection"));
    }

    // Job 10: desert locked with its medal requirement until its saved count is above 0; UnlockAllMissions.
    [Fact]
    public void AreasOpenPerSavedCounts()
    {
        const string areas = "Canvas/SelectionScreen/MissionSelection/";
        Game.Start();
        // A fresh save has no desert levels open, so choosing Desert leaves Select disabled and
        // shows its requirement of 25 medals; Snow needs 35.
        Game.Do("click Play", "click Select", "click Desert");
        Assert.False(Game.Interactable(areas + "Select"));
        Assert.Equal("REQUIRED MEDALS: 25", Game.Text(areas + "RequiredMedals/Text"));
        Assert.True(Game.Active(areas + "Desert/Lock"));
        Game.Do("click Snow");
        Assert.Equal("REQUIRED MEDALS: 35", Game.Text(areas + "RequiredMedals/Text"));

        // Called directly, not through a button: it removes both locks and saves Mission3Levels as
        // 5.
        MissionSelection.instance.UnlockAllMissions();
        Assert.False(Game.Active(areas + "Desert/Lock") || Game.Active(areas + "Snow/Lock"));
        Game.Do("click Desert");
        Assert.True(Game.Interactable(areas + "Select"));
        // With the area open, the requirement panel is hidden.
        Assert.False(Game.Active(areas + "RequiredMedals"));
        Assert.Equal(5, Game.Pref("Mission3Levels"));
    }

    // Job 11: choosing a level shows number, time and area and saves it; Select loads the gameplay.
    [Fact]
    public void ChosenLevelShowsDetailsAndLoads()
    {
        // Mission2Levels=2 opens the desert's first two levels, 6 and 7. Level 7 is the newest, so
        // it animates, and level 8 keeps its lock.
        Game.Start("Mission1Levels=5,Mission2Levels=2");
        Game.Do("click Play", "click Select", "click Desert", "click Select");
        Assert.True(Game.Active(Levels + "Desert/Level 7") && Game.Get<Animator>(Levels + "Desert/Level 7").enabled);
        Assert.True(Game.Active(Levels + "Desert/Level 8/Lock"));
        Game.Do("click Level 7");
        // Details for level 7 are its number, a 3:00 total time and the area name, compared
        // exactly as the game writes the labels.
        Assert.Equal(new[] { "关卡: 7", "总时间: 3:00", "AREA: DESERT" }, new[] { "LevelNo", "LevelTime", "LevelArea" }.Select(n => Game.Text(Levels + "LevelDetails/" + n)));
        Assert.Equal(7, Game.Pref("LevelNo"));
        // The chosen level is saved before Select, and the gameplay scene then shows it.
        Game.Do("click Select", "wait 0.1");
        Assert.Equal("GamePlayNew", Application.loadedLevelName);
        Assert.Equal("Level 7", Game.Text("Canvas/Level"));
    }

    // Job 12: the first locked level's marker opens the next level by video, and the marker moves on.
    [Fact]
    public void LockMarkerVideoOpensNextLevel()
    {
        Game.Start();
        // The click goes to the Lock child of level 2, the first locked level on a fresh save, and
        // with a video available it opens that level.
        Game.Do("click Play", "click Select", "click Select", "click Level 2/Lock");
        // Mission1Levels is now 2, level 2 is interactable with its lock off, and the lock marker
        // has moved on to level 3.
        Assert.Equal(2, Game.Pref("Mission1Levels"));
        Assert.True(Game.Interactable(Levels + "Forest/Level 2"));
        Assert.False(Game.Obj(Levels + "Forest/Level 2/Lock").activeSelf);
        Assert.True(Game.Active(Levels + "Forest/Level 3/Lock"));
    }

    // Job 13: the menu's tutorial pointers show until TutorialDone.
    [Fact]
    public void MenuTutorialPointsUntilDone()
    {
        const string areas = "Canvas/SelectionScreen/MissionSelection/";
        Game.Start();
        Game.Do("click Play", "click Select");
        // On a fresh save, the area indicator animates and the area tutorial shows.
        Assert.True(Game.Get<Animator>(areas + "Forest/AreaIndicator").enabled && Game.Active(areas + "AreaTutorial"));
        Game.Do("click Select");
        Assert.False(Game.Get<Animator>(areas + "Forest/AreaIndicator").enabled);
        // Choosing a level and then Select saves MenuTutorial as 1, and a new Start with that pref
        // shows neither pointer.
        Game.Do("click Level 1", "click Select");
        Assert.Equal(1, Game.Pref("MenuTutorial"));
        Game.Start("MenuTutorial=1");
        Game.Do("click Play", "click Select");
        Assert.False(Game.Get<Animator>(areas + "Forest/AreaIndicator").enabled || Game.Active(areas + "AreaTutorial"));
    }

    // Job 14: unlocked animations, the choice kept for the level, hidden video buttons, boosters, direct unlocks.
    [Fact]
    public void AnimationSettingsUnlockAndKeepChoice()
    {
        // SpeedVault=1 marks that vault unlocked, while KongVault, which has no pref, stays
        // locked.
        Game.Start("SpeedVault=1,HealthBoosters=3");
        Game.Do("click Settings", "click Animations");
        Assert.True(Game.Interactable(Vaults + "SpeedVault"));
        Assert.Equal("Unlocked", Game.Get<Image>(Vaults + "SpeedVault/Lock").sprite.name);
        Assert.False(Game.Interactable(Vaults + "KongVault"));
        // The animations panel's two unlock buttons stay hidden.
        Assert.False(Game.Active(Settings + "AllPanels/AnimationsPanel/UnlockNextAnimation") || Game.Active(Settings + "AllPanels/AnimationsPanel/Unlockallanimations"));
        Assert.Equal("3", Game.Text(Settings + "HealthBoosters"));
        // Picking SpeedVault, then the climbs tab and CatClimb, moves the highlight under the
        // Climbs tab and saves each choice under its Current key.
        Game.Do("click SpeedVault", "click ClimbsTab", "click CatClimb");
        Assert.Equal("Climbs", GameSettings.instance.highlight.transform.parent.name);
        Assert.Equal("SpeedVault", PlayerPrefs.GetString("CurrentVault"));
        Assert.Equal("CatClimb", PlayerPrefs.GetString("CurrentClimb"));

        // Called directly: the video reward unlocks the next locked vault, KongVault.
        GameSettings.instance.OnBtnWatchVideo();
        Assert.True(Game.Interactable(Vaults + "KongVault"));
        // Besides allAnimationsLock, single animations such as HeroicLand are saved as unlocked.
        GameSettings.instance.UnlockAllAnimations();
        Assert.Equal(1, Game.Pref("allAnimationsLock"));
        Assert.Equal(1, Game.Pref("HeroicLand"));
    }

    // Job 15: full-game unlock and the medal purchase refresh, reached only by a direct call.
    [Fact]
    public void FullGameUnlockAndMedalPurchaseRefresh()
    {
        Game.Start();
        // The level screen is open when the events are raised, so its buttons and medal text show
        // the refresh.
        Game.Do("click Settings", "click Back", "click Play", "click Select", "click Select");
        EventManager.Instance.UnlockFullGameEvent();
        // UnlockFullGameEvent sets each area's count to 5, opening all fifteen levels, and unlocks
        // LongJumpVault.
        Assert.Equal(new[] { 5, 5, 5, 1 }, new[] { "Mission1Levels", "Mission2Levels", "Mission3Levels", "LongJumpVault" }.Select(Game.Pref));
        Assert.True(Game.Interactable(Levels + "Forest/Level 5"));
        Assert.True(Game.Interactable(Levels + "Snow/Level 15"));

        // The medal count is changed directly in prefs, and PurchaseMedalsEvent makes the level
        // screen show the new 9.
        PlayerPrefs.SetInt("Medals", 9);
        EventManager.Instance.PurchaseMedalsEvent();
        Assert.Equal("9", Game.Text(Levels + "Medals"));
    }
}
