/*
 * Keeps one persistent ad component that survives scene loads and sends banner, rectangle,
 * interstitial and rewarded-video calls to ad unit ids held in MediationSettings. Awake or the
 * Instance getter sets up the single instance. initiliazePlugin stores the consent flag before
 * rewarded video setup runs. Banner and rectangle calls share private overloads keyed by ad unit
 * id. The Handle methods log ad lifecycle events, and a closed interstitial triggers a new
 * request.
 */
using System;
using UnityEngine;

/// <summary>
/// AdsPlugin base class.
/// - See MediationSettings for adunitid configuration - 
/// </summary>
/// 
public class AdsPlugin : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake or by the Instance getter; any later copy destroys itself in Awake.
	/// </summary>
	private static AdsPlugin _instance;
	/// <summary>
	/// PlayerPrefs key for the remove-ads choice, stored as an int and read with 0 as the default.
	/// </summary>
	public static string _RemoveAdPrefs = "removeAds";
	public System.Action onCompleteRewardedVideo;
	public static bool bannerShouldHide = false;

	/// <summary>
	/// Ad unit id passed to requestInterstitialAd when an interstitial closes.
	/// </summary>
	private string _tempid;

	AdsPlugin ()
	{
	}

    /// <summary>
    /// The first instance to wake becomes the singleton and is kept across scene loads; a
    /// duplicate, such as one placed again in a reloaded scene, destroys its own GameObject so only
    /// one remains.
    /// </summary>
    public void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            if (_instance != this)
            {
                Destroy(this.gameObject);
            }
        }
    }

    public static AdsPlugin Instance
    {

        get
        {
            if (_instance == null)
            {
                // If accessed before any Awake has run, this searches the scene and marks any
                // match persistent; it returns null when no AdsPlugin exists.
                _instance = FindObjectOfType<AdsPlugin>();
                if (_instance && _instance.gameObject)
                {
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }

            return _instance;
        }
    }

	//
	// INIT TO ADS
	//
	public void initiliazePlugin (bool userConsent)
	{
		// Consent is written to MediationSettings before initializeRewardedVideo runs, so that
		// setup can read it.
		AndroidPermissionsUsage.Instance.InitiatePermissionsUsage ();
		MediationSettings.userConsent = userConsent;

		initializeRewardedVideo ();

		Debug.Log ("initiliazePlugin with consent: " + userConsent.ToString ());

	}
	//
	// Banner
	//
	public void requestBannerAd ()
	{
	}

	/// <summary>
	/// Shared by the banner and rectangle public methods; only the ad unit id differs between them.
	/// </summary>
	private void showBannerAd (string adUnitId)
	{

	}

	public void showBannerAd ()
	{
		// The banner id is used here; showRectangleAd passes the rectangle id to the same
		// overload.
		showBannerAd (MediationSettings.bannerAdUnitId);
	}

	private void hideBannerAd (string adUnitId)
	{
        Debug.Log("hideBanner called");

    }

	public void hideBannerAd ()
	{
		hideBannerAd (MediationSettings.bannerAdUnitId);
	}

	private void destroyBannerAd (string adUnitId)
	{

    }

	public void destroyBannerAd ()
	{
		destroyBannerAd (MediationSettings.bannerAdUnitId);
	}

	public void showRectangleAd ()
	{
		showBannerAd (MediationSettings.rectangleAdUnitId);
	}

	public void hideRectangleAd ()
	{
		hideBannerAd (MediationSettings.rectangleAdUnitId);
	}

	public void destroyRectangleAd ()
	{
		destroyBannerAd (MediationSettings.rectangleAdUnitId);
	}

	//
	// Interstitial
	//
	public void requestInterstitialAd (string adUnitId)
	{
        PlayerPrefs.GetInt (_RemoveAdPrefs, 0);

    }

	public void showInterstitialAd (string adUnitId)
	{


    }

	public void destroyInterstitialAd (string adUnitId)
	{
        return;

    }

	//
	// RewardedVideo
	//
	public void initializeRewardedVideo ()
	{

    }

	public void requestRewardedVideo (string adUnitID)
	{


    }

	public void showRewardedVideo ()
	{

        return;
	}


	/// <summary>
	/// Each handler matches the (object, EventArgs) event signature so it can be subscribed to an
	/// ad event.
	/// </summary>
	public void HandleAdLoaded (object sender, EventArgs args)
	{
		print ("HandleAdLoaded event received");
	}

	public void HandleAdOpened (object sender, EventArgs args)
	{
		print ("HandleAdOpened event received");
	}

	public void HandleAdClosed (object sender, EventArgs args)
	{
		print ("HandleAdClosed event received");
		

	}

	public void HandleAdLeftApplication (object sender, EventArgs args)
	{
		print ("HandleAdLeftApplication event received");
	}

	public void HandleInterstitialLoaded (object sender, EventArgs args)
	{
		print ("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialOpened (object sender, EventArgs args)
	{
		print ("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed (object sender, EventArgs args)
	{
		// Asks for the next interstitial as soon as one closes, using the id held in _tempid.
		requestInterstitialAd (_tempid);
		print ("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication (object sender, EventArgs args)
	{
		print ("HandleInterstitialLeftApplication event received");
	}

	public void HandleRewardBasedVideoLoaded (object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoOpened (object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted (object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed (object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoClosed event received");

    }

    public void HandleRewardBasedVideoLeftApplication (object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoLeftApplication event received");
	}
}
