using UnityEngine;

/// <summary>
/// Reports scores and achievements to the signed-in player's game service.
/// </summary>
public class PlayGamesScript : MonoBehaviour
{
    public static void AddScoreToLeaderboard(string id, long score)
    {
        Social.ReportScore(score, id, success => Debug.Log("Leaderboard " + id + " score " + score + " reported: " + success));
    }

    public static void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100, success => Debug.Log("Achievement " + id + " unlocked: " + success));
    }
}
