using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene 0's start: requests the two interstitials, then opens the main menu.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    void Start()
    {
        Ads_Analytics.Instance.LoadMainSceneAds();
        Ads_Analytics.Instance.LoadGamePlayAds();
        SceneManager.LoadScene(1);
    }
}
