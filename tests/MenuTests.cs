/*
 * Drives the main menu by key name through Play and checks the printed sound, camera, scene and
 * quit lines, plus the menu line in Host.Status. The entries form a grid of three rows by two
 * columns: Start, Instructions and Options on the left, and High scores, About and Exit on the
 * right. The horseshoes' position follows the selected cell. Start, level select and Exit act only
 * after a transition delay, and returning from the final score resets the run's static state.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Player;

/// <summary>
/// The main menu's entries and the rules they rest on.
/// </summary>
public class MenuTests
{
    [Fact]
    public void NavigationHighlightsTheEntryAndGlidesTheHorseshoes()
    {
        Start();
        Assert.Contains("spawned soundMove", Play("DownArrow"));
        // One DownArrow from Start moves to Instructions. The horseshoes drop from y 1.00 to
        // -0.05, and x stays at -2.50 for the left column.
        Assert.Contains("menu: Instructions, horseshoes (-2.50, -0.05)", Host.Status());
    }

    [Fact]
    public void RowsClampAndColumnsSwitch()
    {
        Start();
        Play("UpArrow");
        Assert.Contains("menu: Start, horseshoes (-2.50, 1.00)", Host.Status());
        // Three presses from Start stop at Options, the third row at y -1.10, so the extra press
        // is clamped.
        Play("DownArrow", "DownArrow", "DownArrow");
        Assert.Contains("menu: Options, horseshoes (-2.50, -1.10)", Host.Status());
        Play("RightArrow");
        // Switching column keeps the row and moves x to 2.52.
        Assert.Contains("menu: Exit, horseshoes (2.52, -1.10)", Host.Status());
        Play("LeftArrow");
        Assert.Contains("menu: Options, horseshoes (-2.50, -1.10)", Host.Status());
    }

    [Fact]
    public void StartFadesTheMusicAndLoadsTheFirstLevelAfterTheTransition()
    {
        Start();
        string output = Play("Return", "wait 1");
        Assert.Contains("starTransition: transition", output);
        // At 1 second the transition has printed but no scene has loaded. The load arrives within
        // the next 0.2 seconds.
        Assert.DoesNotContain("scene", output);
        Assert.Contains("scene Level1Intro", Play("wait 0.2"));
    }

    [Fact]
    public void HiddenLevelSelectLoadsTheChosenLevel()
    {
        Start();
        // 7 opens level select at 1, each 8 raises it and 6 lowers it: 1, 2, 3, then back to 2.
        Play("Alpha7", "Alpha8", "Alpha8", "Alpha6");
        Assert.Contains("level select 2", Host.Status());
        Assert.Contains("scene Level2Intro", Play("Return", "wait 1.2"));
    }

    [Fact]
    public void LevelSelectWaitsForSevenAndStaysWithinOneToFive()
    {
        Start();
        // An 8 before any 7 opens nothing.
        Play("Alpha8");
        Assert.DoesNotContain("level select", Host.Status());
        Play("Alpha7", "Alpha6");
        Assert.Contains("level select 1", Host.Status());
        // Five 8s from 1 would reach 6, but the value stops at 5.
        Play("Alpha8", "Alpha8", "Alpha8", "Alpha8", "Alpha8");
        Assert.Contains("level select 5", Host.Status());
    }

    [Fact]
    public void InstructionsOpenAndAConfirmReturns()
    {
        Start();
        Assert.Contains("camera: goInstructions", Play("DownArrow", "Return"));
        Assert.Contains("camera: returnInstructions", Play("Return"));
        Play("UpArrow");
        Assert.Contains("menu: Start", Host.Status());
    }

    [Fact]
    public void HighScoresShowTheTableAndAConfirmReturns()
    {
        // The saved lines fill the first two table slots, and the three slots with no saved value
        // show 0.
        Start(false, "hiscore0=300", "hiscore1=100");
        Assert.Contains("camera: goHighscores", Play("RightArrow", "Return"));
        Assert.Contains("high scores 1. 300 2. 100 3. 0 4. 0 5. 0", Host.Status());
        Assert.Contains("camera: returnHighscores", Play("Return"));
        Play("DownArrow");
        Assert.Contains("menu: About", Host.Status());
    }

    [Fact]
    public void AboutOpensAndAConfirmReturns()
    {
        Start();
        Assert.Contains("camera: goAbout", Play("RightArrow", "DownArrow", "Return"));
        Assert.Contains("camera: returnAbout", Play("Return"));
        Play("DownArrow");
        Assert.Contains("menu: Exit", Host.Status());
    }

    [Fact]
    public void ExitQuitsAfterTheTransition()
    {
        Start();
        string output = Play("RightArrow", "DownArrow", "DownArrow", "Return");
        Assert.Contains("starTransition: transition", output);
        Assert.DoesNotContain("quit", output);
        Assert.Contains("quit", Play("wait 1.2"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void DisabledExitIsGreyedAndDoesNothing()
    {
        // Start(true) sets Host.exitDisabled. Confirming Exit and waiting 2 seconds still prints
        // no transition and does not quit.
        string output = Start(true) + Play("RightArrow", "DownArrow", "DownArrow", "Return", "wait 2");
        Assert.Contains("menu: Exit (exit greyed)", Host.Status());
        Assert.DoesNotContain("transition", output);
        Assert.False(Application.hasQuit);

        // The screen mode is greyed too, and left and right leave it alone.
        output += Play("LeftArrow", "Return", "DownArrow", "DownArrow", "DownArrow", "RightArrow");
        // LeftArrow returns to Options, Return opens it, and three downs reach the Screen mode
        // row. There, RightArrow prints no resolution line.
        Assert.Contains("row Screen mode", Host.Status());
        Assert.Contains("screen greyed", Host.Status());
        Assert.DoesNotContain("resolution", output);
    }

    [Fact]
    public void FinalScoreScreenShowsTheRunAndAddsItToTheBestScores()
    {
        StartLevel();
        Play("bag 0", "muffin 1");
        Assert.Contains("camera: startFinalScore", Play("end"));
        Assert.Contains("Score: 250, Bags: 2", Host.Status());
        // The table is replaced after the run ends but before Return, so 250 is merged into these
        // lines: it takes third place and 50 drops out.
        File.WriteAllLines(prefs, new[] { "hiscore0=500", "hiscore1=300", "hiscore2=200", "hiscore3=100", "hiscore4=50" });
        Assert.Contains("camera: returnFinalScore", Play("Return"));
        // After the return the score, the bag count and startWithScores are all back at their
        // starting values.
        Assert.False(MainMenuScript.startWithScores);
        Assert.Equal(0, ScoreController.score);
        Assert.Equal(0, ScoreController.moneyBagsCount);
        Play("RightArrow", "Return");
        Assert.Contains("high scores 1. 500 2. 300 3. 250 4. 200 5. 100", Host.Status());
    }

    [Fact]
    public void EveryMenuLoadResetsTheRunState()
    {
        StartLevel();
        // These values are pushed off their defaults so that loading the menu through "end" can be
        // seen to restore lives to 4, the closest time to 5.0 and the time scale to 1.
        LivesController.lives = 1;
        ScoreController.currentClosestTime = 0;
        Time.timeScale = 0.5f;
        Play("end");
        Assert.Equal(4, LivesController.lives);
        Assert.Equal(5.0f, ScoreController.currentClosestTime);
        Assert.Equal(1.0f, Time.timeScale);
    }
}
