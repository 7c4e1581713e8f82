using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the example does: its scenes, its commands.
public class Game
{
    protected static void Play(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static string Output(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Play(lines); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // Saves the progress that opens the level, as a finished game would have, chooses it on the level selection
    // screen and waits out the countdown.
    protected static GamePlay Level(int level)
    {
        Commands.Start();
        PlayerPrefs.SetInt("Car1Level", level - 1);
        Play("click MainMenuBttn_Click.vehiclePlay", "click MainMenuBttn_Click.setMenuNumber 2");
        if (level > 10) Play("click LevelSelection.right_bttn");
        Play("click LevelSelection.levelLoad " + level + "_Level", "wait 8");
        return Gameplay;
    }

    protected static GamePlay Gameplay { get { return (GamePlay)UnityEngine.Object.FindObjectOfType(typeof(GamePlay)); } }

    protected static void NoAds()
    {
        typeof(Advertisement).GetProperty("isInitialized").SetValue(null, false);
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Find<Text>(name).text; }

    protected static int Throw(GameObject panel) { return panel.GetComponent<Animator>().GetInteger("throw"); }
}
