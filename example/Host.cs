/*
 * Runs the game's scripts from the console: each input line becomes keys held for one frame, a
 * wait, a dropped bag or muffin, a hit on the parasprite rack, or the end of a run, and a status
 * line follows. Scenes are registered as builder callbacks that SceneManager runs at the start of
 * the next Engine.Frame. Each builder fills the static fields below with the current scene's
 * objects, and Do, Drop and Status read them. Start must run before Do or Status, and a null level
 * means the main menu is showing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// The console host: does the engine's part for the game's scripts. It builds the scenes in code
/// (the engine's scene files are not part of the project), runs frames of 1/60 s and feeds the
/// keys typed on standard input, then prints what a player would see.
/// </summary>
public static class Host
{
    /// <summary>
    /// Set by any argument, as a build with no exit would be.
    /// </summary>
    public static bool exitDisabled;

    static MainMenuScript menu;
    static OptionsMenuScript options;
    static HiscoresScript hiscores;
    static FinalScoreScript final;
    static AudioSource music;
    static Image[] entryImages;
    static TextMeshProUGUI[] entries;

    static string level;
    static ScoreController score;
    static ScrollController scroll;
    static ParaspriteHaverScript rack;
    static List<MoneyBagScript> bags;
    static GameObject bits;
    static GameObject mufin;
    static GameObject kaching;

    public static void Main(string[] args)
    {
        // Copied into the menu on every main-menu build.
        exitDisabled = args.Length > 0;
        Start();
        string line;
        // Stops when Application.Quit has set hasQuit, or when ReadLine returns null at the end of
        // input.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Do(line);
    }

    /// <summary>
    /// Registers the scenes and opens the main menu.
    /// </summary>
    public static void Start()
    {
        SceneManager.scenes["MainMenu"] = BuildMainMenu;
        for (int n = 1; n <= 5; n++)
        {
            // Declared inside the loop, so each lambda captures its own name; a lambda capturing n
            // would see 6 for every level.
            string name = "Level" + n + "Intro";
            SceneManager.scenes[name] = () => BuildLevel(name);
        }
        SceneManager.LoadScene("MainMenu");
        // LoadScene only marks the scene as pending, so this frame builds the menu and then runs
        // Start and Update on its scripts.
        Engine.Frame();
        Console.WriteLine(Status());
    }

    /// <summary>
    /// Carries out one input line, then prints the status.
    /// </summary>
    public static void Do(string line)
    {
        // Repeated spaces are ignored, and an empty line leaves no words, so it falls through to
        // the unknown branch.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string word in words)
        {
            // Only a key's own name counts; TryParse alone would also take a number such as 3.
            if (Enum.TryParse(word, out KeyCode key) && key.ToString() == word)
                keys.Add(key);
        }

        // Every word must be a key name, so "Return wait" is rejected as unknown.
        if (words.Length > 0 && keys.Count == words.Length)
        {
            // The keys are down together for one frame, then half a second passes.
            Engine.Frame(keys.ToArray());
            // Half a second is 30 frames at 1/60 s.
            Run(0.5f);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            Run(seconds);
        else if (words.Length == 2 && (words[0] == "bag" || words[0] == "muffin") && level != null
            && int.TryParse(words[1], out int door) && door >= 0 && door < scroll.doors.Length)
        {
            // The bag's Start has run inside Drop; the collision is then sent directly, outside
            // any frame, to every script on the bag.
            Drop(door, words[0] == "muffin").gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
            Run(0.5f);
        }
        else if (line == "rack" && level != null)
        {
            // Find matches only an active object of the current scene, so once the rack is
            // deactivated or destroyed, "rack" just lets time pass.
            if (GameObject.Find("ParaspriteRack") != null)
                rack.GotHit();
            Run(0.5f);
        }
        else if (line == "end" && level != null)
        {
            // FinalScoreScript sets this back to false once its score is confirmed.
            MainMenuScript.startWithScores = true;
            SceneManager.LoadScene("MainMenu");
            Run(0.5f);
        }
        else
        {
            // The unknown branch returns before the status print.
            Console.WriteLine("unknown: " + line);
            return;
        }
        Console.WriteLine(Status());
    }

    /// <summary>
    /// Makes a money bag, or a muffin, over a door of the level and lets its Start run; it lands
    /// when a collision is sent to it.
    /// </summary>
    public static MoneyBagScript Drop(int door, bool muffin)
    {
        // A muffin is a bag object with its own name and muffin set to true.
        MoneyBagScript bag = Make<MoneyBagScript>(muffin ? "muffin" : "moneyBag");
        // Status lists this renderer's current sprite name for each bag under "landed".
        bag.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite("moneyBag");
        bag.transform.position = scroll.doors[door].transform.position;
        bag.doorNumber = door;
        bag.muffin = muffin;
        bag.landed = Sprite("moneyBagLanded");
        bag.muffinSprite = Sprite("muffin");
        bag.muffinLanded = Sprite("muffinLanded");
        // Every bag of a level shares these three objects, which BuildLevel makes fresh.
        bag.bits = bits;
        bag.mufin = mufin;
        bag.kaching = kaching;
        bags.Add(bag);
        // The bag already belongs to the scene, so this frame runs its Start, and also its Update,
        // before Do sends the collision.
        Engine.Frame();
        return bag;
    }

    static void Run(float seconds)
    {
        // The frame count is rounded: 0.5 s gives 30 frames, while 0.005 s gives 0.3, which rounds
        // to 0, so no frame runs. A negative wait runs no frame either.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Frame();
    }

    static T Make<T>(string name) where T : Component, new()
    {
        // A GameObject joins Engine.objects when it is constructed, so the next scene load drops
        // everything made here.
        return new GameObject(name).AddComponent<T>();
    }

    static Sprite Sprite(string name)
    {
        // Status compares sprites by reference and prints their names, so the same instance must
        // be shared wherever a comparison is needed.
        return new Sprite { name = name };
    }

    static TextMeshProUGUI Text(string name)
    {
        TextMeshProUGUI text = Make<TextMeshProUGUI>(name);
        // A text shows its own name, so the names passed here double as the labels Status prints.
        text.text = name;
        return text;
    }

    /// <summary>
    /// The main menu with its options, instructions, high-score and final score screens, wiring
    /// every inspector field.
    /// </summary>
    static void BuildMainMenu()
    {
        // Switches Do and Status to menu mode.
        level = null;

        // Made first, as the scene orders them: the options screen reads the confirm key before the
        // menu opens it on the same press, and loads the saved music setting before the music's
        // Start reads it.
        options = Make<OptionsMenuScript>("OptionsMenu");
        music = Make<AudioSource>("Music");
        MusicScript musicScript = music.gameObject.AddComponent<MusicScript>();
        menu = Make<MainMenuScript>("MainMenu");
        InstructionsMenuScript instructions = Make<InstructionsMenuScript>("Instructions");
        hiscores = Make<HiscoresScript>("Hiscores");
        final = Make<FinalScoreScript>("FinalScore");

        menu.exitDisabled = exitDisabled;
        menu.splort = new GameObject("splort");
        // Status counts the enabled sprites among these five as "level select N".
        menu.cheatSprites = new SpriteRenderer[5];
        for (int i = 0; i < 5; i++)
        {
            menu.cheatSprites[i] = Make<SpriteRenderer>("cheat" + (i + 1));
            menu.cheatSprites[i].enabled = false;
        }
        string[] names = { "Start", "Instructions", "Options", "High scores", "About", "Exit" };
        // Image i and text i belong to the same entry. Status takes the entry whose image alpha is
        // exactly 1 as selected, and an Image starts with every colour channel at 0.
        entryImages = names.Select(n => Make<Image>(n + " image")).ToArray();
        entries = names.Select(Text).ToArray();
        menu.s1 = entryImages[0];
        menu.s2 = entryImages[1];
        menu.s3 = entryImages[2];
        menu.s4 = entryImages[3];
        menu.s5 = entryImages[4];
        menu.s6 = entryImages[5];
        menu.t1 = entries[0];
        menu.t2 = entries[1];
        menu.t3 = entries[2];
        menu.t4 = entries[3];
        menu.t5 = entries[4];
        menu.t6 = entries[5];
        menu.cameraAnim = Make<Animator>("camera");
        // Status checks colours by exact float equality after dividing by 255, so texts must be
        // given these same values to match.
        menu.textActiveColor = new Color32(255, 255, 255, 255);
        menu.textInactiveColor = new Color32(160, 160, 160, 255);
        menu.textDisabledColor = new Color32(80, 80, 80, 255);
        menu.horseshoes = new GameObject("horseshoes");
        // Status prints this position as "(-2.50, 1.00)".
        menu.horseshoes.transform.position = new Vector3(-2.5f, 1, 0);
        menu.starTrans = Make<Animator>("starTransition");
        menu.menuMusic = musicScript;
        menu.soundClick = new GameObject("soundClick");
        menu.soundMove = new GameObject("soundMove");
        menu.os = options;
        menu.inS = instructions;
        menu.hs = hiscores;
        menu.fss = final;

        options.mms = menu;
        options.music = Make<Image>("music image");
        options.sound = Make<Image>("sound image");
        options.returnButton = Make<Image>("Return");
        options.musicSprite = Sprite("music");
        options.noMusicSprite = Sprite("noMusic");
        options.sfxSprite = Sprite("sfx");
        options.nosfxSprite = Sprite("nosfx");
        options.returnSprite = Sprite("return");
        options.returnHighlightedSprite = Sprite("returnHighlighted");
        // These start out as music on, sound on and Return not highlighted.
        options.music.sprite = options.musicSprite;
        options.sound.sprite = options.sfxSprite;
        options.returnButton.sprite = options.returnSprite;
        options.musicText = Text("Music");
        options.sfxText = Text("Sound effects");
        options.controlsText = Text("Controls");
        options.screenMode = Text("Screen mode");
        options.fullscreen = Text("Fullscreen");
        options.lowRes = Text("622x480");
        options.highRes = Text("1243x960");
        // Status uses this colour to find both the highlighted options row and the chosen screen
        // mode.
        options.highlightedColor = new Color32(255, 220, 0, 255);
        options.normalColor = new Color32(255, 255, 255, 255);
        options.controlsAnim = Make<Animator>("controls");
        options.musicScript = musicScript;
        options.squid = new GameObject("squid");
        // Status reports whether the squid is active as "squid on/off".
        options.squid.SetActive(false);

        instructions.mms = menu;
        hiscores.mms = menu;
        // The row count also sets how many PlayerPrefs keys AddScore walks, hiscore0 through
        // hiscore4. The rows stay empty until Activate runs, and Status skips them while the first
        // row is empty.
        hiscores.rows = new TextMeshProUGUI[5];
        for (int i = 0; i < 5; i++)
            hiscores.rows[i] = Make<TextMeshProUGUI>("hiscore" + i);
        final.mms = menu;
        // Both stay empty until FinalScoreScript writes them while it is active, so Status shows
        // no final score before then.
        final.scoreText = Make<TextMeshProUGUI>("final score");
        final.bagsText = Make<TextMeshProUGUI>("final bags");
    }

    /// <summary>
    /// Stands in for a level scene, which is not part of the project: the named ScoreController
    /// and ScrollController, three doors, and a rack of three parasprites for the last door.
    /// </summary>
    static void BuildLevel(string name)
    {
        // Names such as "Level3Intro" start each level status line.
        level = name;
        // The scene load has already cleared the engine's objects, so these are rebuilt for every
        // level.
        bags = new List<MoneyBagScript>();
        bits = new GameObject("bits");
        mufin = new GameObject("mufin");
        kaching = new GameObject("kaching");

        score = Make<ScoreController>("ScoreController");
        score.scoreText = Make<TextMeshProUGUI>("score");
        // The score is static and survives scene loads, so the display starts at the run's total
        // so far.
        score.scoreText.text = ScoreController.score.ToString();
        scroll = Make<ScrollController>("ScrollController");
        scroll.doors = new DoorParentScript[3];
        for (int i = 0; i < 3; i++)
        {
            scroll.doors[i] = Make<DoorParentScript>("door" + i);
            scroll.doors[i].doorAnim = scroll.doors[i].gameObject.AddComponent<Animator>();
            // The doors stand at x = -4, 0 and 4. Their animators have no trigger until a door
            // closes, so Status shows "open" before then.
            scroll.doors[i].transform.position = new Vector3(4 * i - 4, 0, 0);
        }

        // The rack is placed at x 4, above door 2, which is its correspondingDoor.
        rack = Make<ParaspriteHaverScript>("ParaspriteRack");
        rack.transform.position = new Vector3(4, 2, 0);
        rack.correspondingDoor = scroll.doors[2];
        // When this object is inactive, Status reports the rack as "no collider".
        rack.colliderObject = new GameObject("rack collider");
        rack.parasprites = new ParaspriteScript[3];
        for (int i = 0; i < 3; i++)
        {
            rack.parasprites[i] = Make<ParaspriteScript>("parasprite" + i);
            // The parasprites start at x 3.5, 4.2 and 4.9, with y 2.5.
            rack.parasprites[i].transform.position = new Vector3(3.5f + 0.7f * i, 2.5f, 0);
        }
    }

    static string Position(Vector3 p)
    {
        // The invariant culture keeps the decimal point a dot; z is not printed.
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", p.x, p.y);
    }

    static bool Shows(TextMeshProUGUI text, Color32 color)
    {
        // Color32 becomes Color by dividing each channel by 255, and struct Equals then compares
        // the four floats exactly.
        return text.color.Equals((Color)color);
    }

    static string OnOff(bool on)
    {
        return on ? "on" : "off";
    }

    /// <summary>
    /// One line of what a player sees now.
    /// </summary>
    public static string Status()
    {
        if (level != null)
        {
            // The rack is "gone" when Find cannot see it; otherwise its collider object decides
            // between "up" and "no collider".
            string rackState = GameObject.Find("ParaspriteRack") == null ? "gone" : rack.colliderObject.activeSelf ? "up" : "no collider";
            return level + ": score " + score.scoreText.text + ", bags " + ScoreController.moneyBagsCount
                + ", doors " + string.Join(" ", scroll.doors.Select(d => d.doorAnim.lastTrigger ?? "open"))
                + ", rack " + rackState
                + ", parasprites " + string.Join(" ", rack.parasprites.Select(p => Position(p.transform.position)))
                + (bags.Count > 0 ? ", landed " + string.Join(" ", bags.Select(b => b.GetComponent<SpriteRenderer>().sprite.name)) : "");
        }

        // An index of -1 means no entry is selected and prints "-".
        int selected = Array.FindIndex(entryImages, s => s.color.a == 1);
        TextMeshProUGUI[] rows = { options.musicText, options.sfxText, options.controlsText, options.screenMode };
        // A highlighted Return button takes precedence over this row in the status line.
        TextMeshProUGUI row = rows.FirstOrDefault(t => Shows(t, options.highlightedColor));
        // When no mode text carries the highlight colour, the screen option reads "greyed".
        TextMeshProUGUI mode = new[] { options.fullscreen, options.lowRes, options.highRes }.FirstOrDefault(t => Shows(t, options.highlightedColor));
        int cheats = menu.cheatSprites.Count(s => s.enabled);
        return "menu: " + (selected < 0 ? "-" : entries[selected].text)
            + (Shows(entries[5], menu.textDisabledColor) ? " (exit greyed)" : "")
            + ", horseshoes " + Position(menu.horseshoes.transform.position)
            + (cheats > 0 ? ", level select " + cheats : "")
            + " | options: row " + (options.returnButton.sprite == options.returnHighlightedSprite ? "Return" : row != null ? row.text : "-")
            + ", music " + OnOff(OptionsMenuScript.musicOn) + ", sfx " + OnOff(OptionsMenuScript.sfxOn)
            + ", inverted " + OnOff(OptionsMenuScript.invertControls) + ", screen " + (mode != null ? mode.text : "greyed")
            + ", squid " + OnOff(options.squid.activeSelf)
            + " | volume " + music.volume.ToString("0.00", CultureInfo.InvariantCulture)
            + (hiscores.rows[0].text != "" ? " | high scores " + string.Join(" ", hiscores.rows.Select(t => t.text)) : "")
            + (final.scoreText.text != "" ? " | " + final.scoreText.text + ", " + final.bagsText.text : "");
    }
}
