/*
 * Checks LevelSelection on a hand-built scene rather than the game's own. The scene holds the ad
 * and analytics components and fifteen level objects, each with a locked Button and a stopped
 * Animator, and it runs for one frame. The assembly attribute turns off parallel test runs for the
 * whole test assembly, since all tests share the engine, static state, PlayerPrefs and the
 * captured console.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelSelectionTests
{
    // Job 11: level buttons open per saved counts, the newest open level of each area animated.
    [Fact]
    public void StartOpensLevelsPerSavedCounts()
    {
        // Prefs are set after Reset and before the scene loads, so LevelSelection finds them when
        // it starts.
        Engine.Reset();
        PlayerPrefs.SetInt("Mission1Levels", 3);
        PlayerPrefs.SetInt("Mission2Levels", 1);
        Transform[] levels = new Transform[15];
        Engine.AddScene("Levels", () =>
        {
            var managers = new GameObject("Managers");
            managers.AddComponent<AdsPlugin>();
            managers.AddComponent<Ads_Analytics>();
            managers.AddComponent<Analytics_Handler>();
            var selection = new GameObject("LevelSelection").AddComponent<LevelSelection>();
            for (int i = 0; i < 15; i++)
            {
                var level = new GameObject("Level " + (i + 1));
                level.AddComponent<Button>().interactable = false;
                level.AddComponent<Animator>().enabled = false;
                levels[i] = level.transform;
            }
            // The test keeps the same array so it can inspect the buttons after the frame.
            selection.levels = levels;
        });
        Engine.LoadFirstScene();
        // One 1/30 s frame lets the scene's components start.
        Engine.Frame(1 / 30f);

        // With five levels per area, Mission1Levels 3 opens levels 1 to 3, and Mission2Levels 1
        // opens the second area's first level, number 6. The newest open level of each area, 3 and
        // 6, is the one animated.
        Assert.Equal(new[] { 1, 2, 3, 6 }, Enumerable.Range(1, 15).Where(n => levels[n - 1].GetComponent<Button>().interactable));
        Assert.Equal(new[] { 3, 6 }, Enumerable.Range(1, 15).Where(n => levels[n - 1].GetComponent<Animator>().enabled));
    }
}
