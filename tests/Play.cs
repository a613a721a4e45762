using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the game in the host, on a save file of the test's own.</summary>
static class Play
{
    public static void NewSave()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
        Environment.SetEnvironmentVariable("PREFS_FILE", path);
    }

    /// <summary>A save of a player who has finished the tutorial, with extra keys written before the launch.</summary>
    public static void FinishedTutorial(Action write = null)
    {
        NewSave();
        Scenes.Launch();
        ObscuredPrefs.SetInt(BBConstants.TUTORIAL_CURRENT_STEP, 12);
        ObscuredPrefs.SetBool("IS_TUTORIAL_COMPLETE", true);
        write?.Invoke();
        ObscuredPrefs.Save();
    }

    /// <summary>Launches, waits out the splash and lets the menu settle.</summary>
    public static void ToMenu()
    {
        Scenes.Launch();
        Host.RunSeconds(10);
        Assert.Equal("Main_Scene", Host.SceneName);
        NoErrors();
    }

    public static void NoErrors() => Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));

    public static GameObject Find(string name) => Host.Find(name);

    public static void Click(string name) => Assert.True(Host.Click(Find(name)), "no active button " + name);

    /// <summary>Opens the garage from the menu and lets its panels slide in.</summary>
    public static void OpenGarage()
    {
        Click("carShopButton");
        Host.RunSeconds(0.5f);
    }

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    public static GameManager Game => GameManager.instance;
}
