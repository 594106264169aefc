using UnityEngine;

/// <summary>
/// A static holder, not a MonoBehaviour. AdsPlugin reads these values at each call, so changes
/// apply to later calls.
/// </summary>
public class MediationSettings {

	/// <summary>
	/// AdUnit ids for various ad mediation networks.
	/// These only effect the current build setting adapter.
	/// </summary>
	/// 
    public static string applicationId = "ca-app-pub-0000000000000000~0000000000";
    public static string bannerAdUnitId = "ca-app-pub-0000000000000000/0000000001";
    public static string rectangleAdUnitId = "ca-app-pub-0000000000000000/0000000002";
    
    /// <summary>
    /// Empty ids have no ad unit set.
    /// </summary>
    public static string interOnAppExitAdUnitId = "";
    public static string interOnSelectionAdUnitId = "ca-app-pub-0000000000000000/0000000003";
    public static string interOnGpEndAdUnitId = "ca-app-pub-0000000000000000/0000000004";
    public static string interOnPauseAdUnitId = "";
    
    public static string rewardedAdUnitId = "ca-app-pub-0000000000000000/0000000005";

    /// <summary>
    /// The user consent value for some Ad networks like Facebook Audience that requires explicit
    /// </summary>
    public static bool userConsent = false;
}
