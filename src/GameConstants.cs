using UnityEngine;

/// <summary>
/// Stores useful global info about the game that us accessible from anywhere.
/// </summary>
public static class GameConstants
{

    /// <summary>
    /// Gets or sets the level the player has reached.
    /// </summary>
    public static int Level
    {
        get
        {
            return level;
        }
        set
        {
            // Values of 10 or more are capped, so setting 12 stores 10. There is no lower bound.
            level = value;
            if (level >= 10)
            {
                level = 10;
            }
        }
    }
	private static int level = 1;

    /// <summary>
    /// Is the game currently paused?
    /// </summary>
    /// <value>true if paused</value>
    public static bool Paused
    {
        get
        {
            return paused;
        }
        set
        {
            paused = value;
        }
    }
    /// <summary>
    /// Like every field here, this lasts for the whole session, and nothing in this class resets it
    /// on scene load.
    /// </summary>
    private static bool paused;

    /// <summary>
    /// Has the player completed the current level?
    /// </summary>
    /// <value>true if level complete</value>
    public static bool LevelComplete
    {
        get
        {
            return levelComplete;
        }
        set
        {
            levelComplete = value;
        }
    }
    /// <summary>
    /// The level-result flags stay true until a caller sets them back to false.
    /// </summary>
    private static bool levelComplete = false;

    /// <summary>
    /// Has the player failed the current level?
    /// </summary>
    /// <value>true if level failed</value>
    public static bool LevelFailed
    {
        get
        {
            return levelFailed;
        }
        set
        {
            levelFailed = value;
        }
    }
    private static bool levelFailed = false;

    public static int currentChallengeCourseIndex = 1000;
}
