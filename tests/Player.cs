using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host's scenes as a player would, and reads what is printed.
/// </summary>
public static class Player
{
    public static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");

    /// <summary>
    /// Starts the game as a new process would, with these saved PlayerPrefs lines; returns what the
    /// start printed.
    /// </summary>
    public static string Start(bool exitDisabled = false, params string[] saved)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        File.WriteAllLines(prefs, saved);
        OptionsMenuScript.musicOn = true;
        OptionsMenuScript.sfxOn = true;
        OptionsMenuScript.invertControls = false;
        MainMenuScript.startWithScores = false;
        ScoreController.score = 0;
        ScoreController.moneyBagsCount = 0;
        Application.hasQuit = false;
        Host.exitDisabled = exitDisabled;
        return Output(Host.Start);
    }

    /// <summary>
    /// Starts the game and the first level from the menu.
    /// </summary>
    public static void StartLevel()
    {
        Start();
        Play("Return", "wait 1.2");
    }

    /// <summary>
    /// Types these lines into the host; returns all that was printed.
    /// </summary>
    public static string Play(params string[] lines)
    {
        return Output(() =>
        {
            foreach (string line in lines)
                Host.Do(line);
        });
    }

    public static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }
}
