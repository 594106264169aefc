/*
 * Checks startup and platform wiring from scene load. It covers manager singletons that survive a
 * reload of scene 0, channel and ad behaviour driven by the package name and a canned server
 * reply, ad suppression once ads are removed, and analytics logging. Environment and reply
 * overrides are reset in finally so later tests start clean.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests
{
    /// <summary>
    /// Counts the live objects of type T in the loaded scenes.
    /// </summary>
    static int Count<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

    // Job 1: the managers wake, the plugin starts with consent, the menu opens; scene 0 again keeps one of each.
    [Fact]
    public void StartUpOpensMenuAndReloadKeepsOneOfEachManager()
    {
        Game.Start();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Contains("initiliazePlugin with consent: True", Game.Log);
        Assert.Contains("[android] permission requested: android.permission.READ_PHONE_STATE", Game.Log);
        Assert.True(MediationSettings.userConsent);

        // Reloading the first scene must not duplicate any manager.
        SceneManager.LoadScene(0);
        Player.Wait(0.2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // All seven manager types must have exactly one live instance.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1 }, new[] { Count<EventManager>(), Count<SoundManager>(), Count<RewardedVideo>(),
            Count<Ads_Analytics>(), Count<AdsPlugin>(), Count<Analytics_Handler>(), Count<YAdsController>() });
        Assert.Equal(EventManager.Instance, UnityEngine.Object.FindObjectOfType<EventManager>());
    }

    // Job 2: channel id from the package name, rates from the server, timed ads, SDK result, toast, back key.
    [Fact]
    public void ChannelAdsFollowServerRates()
    {
        // The package name sets the channel id sent in the server request.
        Environment.SetEnvironmentVariable("ANDROID_PACKAGE_NAME", "com.game.nearme.gamecenter");
        Game.Reply = "100,0,3,5,100";
        try
        {
            Game.Start();
            Assert.Contains("channel=1003", Game.LastRequest);
            // Reports a closed banner from the SDK side before the timed ads are checked.
            UnityEngine.Object.FindObjectOfType<YAdsController>().AndroidSdkResult("BANNER closed");
            // Waits just past five seconds so the timed banner and interstitial have been
            // requested.
            Player.Wait(5.1f);
            Assert.Contains("[android] showBannerAD TOP", Game.Log);
            Assert.Contains("[android] showInteractionAD 1", Game.Log);
            Game.Do("click WatchVideo");
            Assert.Contains("video not show", Game.Log);

            YAdsController.ShowToast("hello");
            Assert.Contains("[android] ShowToast hello", Game.Log);
            Game.Do("back");
            Assert.Contains("[android] logout", Game.Log);
            Assert.True(Engine.QuitRequested);
        }
        finally
        {
            // Restored even on failure, because other tests start the game and would otherwise see
            // this package name and reply.
            Environment.SetEnvironmentVariable("ANDROID_PACKAGE_NAME", null);
            Game.Reply = "-1";
        }
        Game.Start();
        // With no package name, the request carries an empty channel.
        Assert.Contains("&channel= HTTP", Game.LastRequest);
    }

    // Job 3: banner and interstitial calls, and the results dialog's events, skipped once ads are removed.
    [Fact]
    public void RemovedAdsSkipBannersAndDialogEvents()
    {
        foreach (int removed in new[] { 0, 1 })
        {
            Game.Play("removeAds=" + removed + ",LevelNo=2");
            // Counts pieces of the split, so the later difference gives the number of new
            // hideBanner lines.
            int shown = Game.Log.Split("hideBanner called").Length;
            Ads_Analytics.Instance.ShowBanner();
            Ads_Analytics.Instance.ShowBanner(0);
            Ads_Analytics.Instance.OnSuccessAd();
            Game.Do("touch Finish", "wait 1.5");
            // With ads on, the banner calls, the ad success and finishing the level log six hides
            // in total. With ads removed, none are logged.
            Assert.Equal(removed == 1 ? 0 : 6, Game.Log.Split("hideBanner called").Length - shown);
            // The RemoveAds button stays active only while ads are still on.
            Assert.Equal(removed == 0, Game.Obj("Canvas/PauseDialogue/RemoveAds").activeSelf);
        }
    }

    // Job 4: screen codes as screens open and close, the first-run flag, comma-split design events.
    [Fact]
    public void AnalyticsReportScreensAndFirstRun()
    {
        Game.Start();
        // The first start must set the first-run flag.
        Assert.Equal(1, Game.Pref("FTUE"));
        Game.Do("click Play", "click Select");
        // Each screen opened or closed by these clicks logs its own code, 3 to 6, against
        // MainMenu.
        Assert.Contains("Analytic:  3   MainMenu    1", Game.Log);
        Assert.Contains("Analytic:  4   MainMenu    1", Game.Log);
        Assert.Contains("Analytic:  5   MainMenu    1", Game.Log);
        Assert.Contains("Analytic:  6   MainMenu    1", Game.Log);
        Game.Do("send AnalyticsManager GameDesignButtonClick Play,Select");
        // The comma-separated argument is split and logs one line per event, in order.
        Assert.Contains("=======mAnalyticsManager======> Play" + Environment.NewLine + "=======mAnalyticsManager======> Select", Game.Log);
    }
}
