/*
 * Keeps one persistent object that forwards game events to AdsPlugin to request or show
 * interstitial ads and to show or hide the banner. The first instance survives scene loads, and
 * later copies destroy their own GameObject. Most show calls return early when the remove-ads
 * PlayerPrefs value is 1. Many of the analytics methods have empty bodies or only toggle the
 * banner.
 */
using UnityEngine;

public class Ads_Analytics : MonoBehaviour
{
    public static Ads_Analytics Instance;

    void Awake ()
    {
        // The first instance claims the static slot; any later copy destroys its own GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);	
	}

    #region Ads
    //---------------------------------- Level Scene

    // LoadMainSceneAds Function Calling in LoadingScreen
    public void LoadMainSceneAds()
    {
        // Unlike the other request and show calls, this one skips the remove-ads check and always
        // requests.
        AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
    }

    // LoadGamePlayAds Function Calling in LoadingScreen
    public void LoadGamePlayAds()
    {
            // GetInt returns 0 for a missing key, so ads stay on unless the value is exactly 1.
            if (PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs) == 1)
                return;
            AdsPlugin.Instance.requestInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
    }

    ////===========Banner Ad=============

    //ShowBanner Function Calling When ShowAds
    public void ShowBanner()
    {
        if (PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs) == 1)
            return;
        // Hiding first means a banner that is already showing is hidden and shown again instead of
        // stacked.
        HideBanner();
        AdsPlugin.Instance.showBannerAd();
    }
    public void ShowBanner(int banner_Id)
    {
        if (PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs) == 1)
            return;
        HideBanner();
        AdsPlugin.Instance.showBannerAd();
    }

    public void HideBanner()
    {
        AdsPlugin.Instance.hideBannerAd();
    }

    //Interstitial ADs
    public void ShowAd(string ad_Id)//according to string id type load ads
    {
        if (PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs) == 1)
         return;
        // The id picks the interstitial; OnPauseAd, OnSuccessAd and OnFailureAd pass the
        // game-play-end unit, while AppExitAd and SelectionSceneAd pass the selection unit.
        AdsPlugin.Instance.showInterstitialAd(ad_Id);
    }


    ////---------------------------------- MainMenu Scene

    public void MainMenuAd()
    {
    }

    public void MainMenuAd_Analytics(int levelId)//On MenuOpen
    {
        MainMenuAd();
    }
    public void MainMenuScreen()
    {
        ShowBanner();
    }

    public void AppExitAd()//On Quit Pop up Yes
    {
        ShowAd(MediationSettings.interOnSelectionAdUnitId);
    }

    public void AppExitAd_Analytics()//On Quit Pop up Yes
    {
        AppExitAd();
    }

    public void SelectionSceneAd()
    {
        ShowAd(MediationSettings.interOnSelectionAdUnitId);
    }

    public void LevelSelectionAd_Analytics()// when selctionScene load
    {
        SelectionSceneAd();
        
    }

    public void OnPauseAd()
    {
        ShowAd(MediationSettings.interOnGpEndAdUnitId);
    }

    public void OnSuccessAd()
    {
        ShowBanner();
        // The banner is shown before the interstitial; both are skipped when ads are removed.
        ShowAd(MediationSettings.interOnGpEndAdUnitId);
    }
    public void OnFailureAd()
    {
        ShowBanner();
        ShowAd(MediationSettings.interOnGpEndAdUnitId);
    }

    //==============Level start fail complete (event analytics)
    public void LevelAnalytics(int levelId)
    {
    }
    public void LevelCompleteAnalytics(int levelId)
    {
    }
    public void LevelCompleteAd_Analytics(int levelId)
    {
        // The ads run first, then the analytics hook.
        OnSuccessAd(); LevelCompleteAnalytics(levelId);
    }
    public void LevelFailAnalytics(int levelId)
    {
    }
    public void LevelFailAd_Analytics(int levelId)
    {
        OnFailureAd(); LevelFailAnalytics(levelId);
    }

    //===========Ad Analytics
    public void PauseRestartAd_Analytics(int levelId)
    {
        HideBanner();
    }
    public void PauseResume_Analytics()
    {
        HideBanner();
    }
    public void Pause_Analytics()
    {
        ShowBanner();
    }

    public void LevelCompleteRestart_Analytics(int levelId)
    {
        HideBanner();
    }
    public void LevelFailRestart_Analytics(int levelId)
    {
        HideBanner();
    }
    public void LevelCompleteQuit_Analytics(int levelId)
    {
    }
    public void LevelFailQuit_Analytics(int levelId)
    {
    }
    public void LevelCompleteNextButton_Analytics(int levelId)
    {
    }

    public void ExitYesBtn_Analytics()//quiting pop up yes
    {
    }
    public void ExitNoBtn_Analytics()//quiting pop up no
    {
    }
    #endregion
}
