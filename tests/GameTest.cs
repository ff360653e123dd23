using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, empty PlayerPrefs and scene 0, and drives the game
/// through the host's commands, reading what it prints and what its scenes hold.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    protected string Printed { get { return output.ToString(); } }

    protected int TimesPrinted(string text) { return Regex.Matches(Printed, Regex.Escape(text)).Count; }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static string Label(string name) { return Find(name).GetComponent<UILabel>().text; }

    protected static GameSceneController Scene { get { return Singleton<GameController>.Instance.gameSceneController; } }

    /// <summary>From the loading screen through the menu and the mission selection to a stage touched to play.</summary>
    protected static void PlayStage(int mission, bool tutorialsSeen = true)
    {
        if (tutorialsSeen)
            foreach (string key in new[] { "fireTut", "changeGun", "HealthBuyTut", "AutoBuyTut", "SprayTut" })
                PlayerPrefs.SetInt(key, 1);
        Run("wait 2.1", "send MainMenu Play", "wait 2", "send Mission" + mission + " OnClick", "wait 4", "send GameScene StartGame");
    }

    /// <summary>Runs frames until the first enemy hit lands on the player.</summary>
    protected static void WaitForFirstHit()
    {
        for (int frame = 0; frame < 1000 && Label("Health") == "100"; frame++)
            Run("wait 0.02");
    }
}
