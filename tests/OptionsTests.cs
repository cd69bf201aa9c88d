/*
 * Covers the options screen, which OpenOptions reaches from the main menu, along with its toggle
 * rows, its screen mode steps and the saving of each setting. Settings are saved to the prefs file
 * that Player.Start points PLAYERPREFS_FILE at. It also covers loading saved settings on start and
 * the menu music fade.
 */
using System.IO;
using Xunit;
using static Player;

/// <summary>
/// The options screen and the menu music.
/// </summary>
public class OptionsTests
{
    static void OpenOptions()
    {
        // Options is the third row of the left column, so two downs from Start and a confirm open
        // it.
        Play("DownArrow", "DownArrow", "Return");
    }

    [Fact]
    public void OptionsOpenWithoutTogglingAndReturnToTheMenu()
    {
        Start();
        OpenOptions();
        // The Return that opens the screen does not also toggle the first row, so music is still
        // on.
        Assert.Contains("row Music, music on", Host.Status());
        // The rows are Music, Sfx, Inverted, Screen mode and Return, so four downs land on Return.
        Play("DownArrow", "DownArrow", "DownArrow", "DownArrow");
        Assert.Contains("camera: returnOptions", Play("Return"));
        Play("UpArrow");
        Assert.Contains("menu: Instructions", Host.Status());
    }

    [Fact]
    public void TogglesChangeEachSettingAndSaveIt()
    {
        Start();
        OpenOptions();
        // Each Return toggles the row it is on, so this turns music, sfx and then inverted
        // controls off, off and on.
        Play("Return", "DownArrow", "Return", "DownArrow");
        Assert.Contains("controls: invert True", Play("Return"));
        Assert.Contains("music off, sfx off, inverted on", Host.Status());
        // With music off the volume reads 0.00.
        Assert.Contains("volume 0.00", Host.Status());
        // Each toggle is written to the prefs file straight away as 0 or 1.
        string saved = File.ReadAllText(prefs);
        Assert.Contains("music=0", saved);
        Assert.Contains("sfx=0", saved);
        Assert.Contains("invert=1", saved);
    }

    [Fact]
    public void RowsStopAtMusicAndReturn()
    {
        Start();
        OpenOptions();
        Play("UpArrow");
        Assert.Contains("row Music", Host.Status());
        Play("DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow");
        Assert.Contains("row Return", Host.Status());
    }

    [Fact]
    public void ScreenModeMovesWithinItsThreeSizesAndIsSaved()
    {
        Start();
        OpenOptions();
        Play("DownArrow", "DownArrow", "DownArrow");
        // Screen mode 0 is 1920x1080 fullscreen, 1 is 622x480 windowed and 2 is 1243x960 windowed.
        // Each RightArrow steps up one mode, and a press at 2 changes nothing.
        Assert.Contains("resolution 622x480 windowed", Play("RightArrow"));
        Assert.Contains("resolution 1243x960 windowed", Play("RightArrow"));
        Assert.DoesNotContain("resolution", Play("RightArrow"));
        Assert.Contains("screenMode=2", File.ReadAllText(prefs));
        // Two lefts step from mode 2 through 1 to 0. A further press at 0 prints nothing.
        Assert.Contains("resolution 1920x1080 fullscreen", Play("LeftArrow", "LeftArrow"));
        Assert.DoesNotContain("resolution", Play("LeftArrow"));
        Assert.Contains("screen Fullscreen", Host.Status());
    }

    [Fact]
    public void SavedSettingsLoadOnTheNextStart()
    {
        // Saved settings are applied during start, which prints the same controls and resolution
        // lines that a toggle would.
        string output = Start(false, "music=0", "sfx=0", "invert=1", "screenMode=1");
        Assert.Contains("controls: invert True", output);
        Assert.Contains("resolution 622x480 windowed", output);
        Assert.Contains("music off, sfx off, inverted on, screen 622x480", Host.Status());
        Assert.Contains("volume 0.00", Host.Status());
    }

    [Fact]
    public void MusicFadesLinearlyOnStart()
    {
        Start();
        Play("Return");
        // The fade starts on Return. After 0.25 seconds the volume has fallen by another 0.25,
        // which is a steady rate of one unit per second.
        Assert.Contains("volume 0.50", Host.Status());
        Play("wait 0.25");
        Assert.Contains("volume 0.25", Host.Status());
    }

    [Fact]
    public void SquidModeTogglesOnSevenAndIsNeverSaved()
    {
        Start();
        OpenOptions();
        Play("Alpha7");
        Assert.Contains("squid on", Host.Status());
        Assert.DoesNotContain("squid", File.ReadAllText(prefs));
        // Player.Start does not reset squidMode, and the restart reuses the same saved lines. It
        // comes back false because squid mode is neither stored nor restored.
        Start(false, File.ReadAllLines(prefs));
        Assert.False(OptionsMenuScript.squidMode);
    }
}
