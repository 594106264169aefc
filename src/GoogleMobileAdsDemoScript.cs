/*
 * Logs a message whenever AdsPlugin reports a finished rewarded video, subscribing only while this
 * object is enabled, and starts the plugin in Start.
 */
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    private float deltaTime = 0.0f;
    private static string outputMessage = string.Empty;

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }
    public void CompleteReward()
    {
        Debug.Log("Complete Reward");
    }
    void OnEnable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo += CompleteReward;

    }
    void OnDisable()
    {
        AdsPlugin.Instance.onCompleteRewardedVideo -= CompleteReward;
    }
    public void Start()
    {
        AdsPlugin.Instance.initiliazePlugin(true);
    }

    public void Update()
    {
        // Exponential moving average of frame time: with 0.02 stored and a 0.03 s frame, the value
        // becomes 0.02 + (0.03 − 0.02) × 0.1 = 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }
}
