/*
 * ShowVideo passes the stored rewardId and a label built from its Rewards name to
 * YAdsController.ShowVideo. A false result raises OnVideoNotAvailable and grants nothing; a true
 * one runs GiveReward and then raises OnVideoEnd. Callers must call SetRewardId first, since
 * rewardId otherwise keeps the last id, or 0 (Continue) on a new object. WatchVideo and
 * WatchVideoLevels only forward to ShowVideo, and GiveReward turns the id into one EventManager
 * event or a PositionReseter reset.
 */
using UnityEngine;

/// <summary>
/// Single persistent rewarded-video hub: asks the channel for a video and, once it is shown, gives the
/// reward chosen with SetRewardId.
/// </summary>
public class RewardedVideo : MonoBehaviour
{
    // The ids the callers pass to SetRewardId.
    public enum Rewards
    {
        Continue,
        /// <summary>
        /// AllAnimations is 1 and no member has 2 or 4, so those ids show as the bare number in the
        /// label and match no case in GiveReward.
        /// </summary>
        AllAnimations,
        UnlockLevel = 3,
        Medals = 5,
        ResetPosition = 6
    }

    public delegate void VideoAction();
    public static event VideoAction OnVideoNotAvailable;
    public static event VideoAction OnVideoEnd;

    // the active RewardedVideo object
    public static RewardedVideo Instance;

    private int rewardId;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void SetRewardId(int id)
    {
        rewardId = id;
    }

    public void ShowVideo()
    {
        if (!YAdsController.ShowVideo(rewardId, "激励视频_" + (Rewards)rewardId))
        {
            if (OnVideoNotAvailable != null)
            {
                OnVideoNotAvailable();
            }
            return;
        }
        GiveReward();
        if (OnVideoEnd != null)
        {
            OnVideoEnd();
        }
    }

    public void WatchVideo()
    {
        ShowVideo();
    }

    public void WatchVideoLevels()
    {
        ShowVideo();
    }

    private void GiveReward()
    {
        switch ((Rewards)rewardId)
        {
            case Rewards.Continue:
                EventManager.Instance.GameplayReviveEvent();
                break;
            case Rewards.AllAnimations:
                EventManager.Instance.AnimationUnlockEvent();
                break;
            case Rewards.UnlockLevel:
                EventManager.Instance.LevelUnlockEvent();
                break;
            case Rewards.Medals:
                EventManager.Instance.EarnMedalsEvent();
                break;
            case Rewards.ResetPosition:
                PositionReseter.Instance.ResetPos();
                break;
        }
    }
}
