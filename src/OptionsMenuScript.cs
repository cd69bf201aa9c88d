/*
 * Runs the options screen. At start it loads the saved music, sfx, invert and screen-mode choices
 * from PlayerPrefs into static flags. While active it moves a cursor over five rows, and a confirm
 * key toggles the chosen setting and saves it. MainMenuScript opens the screen with Activate.
 * Confirming the return row hands control back by setting mms.mainMenuActive after 0.1 s. Row 3
 * instead takes left and right to pick fullscreen or one of two window sizes, applying the choice
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OptionsMenuScript : MonoBehaviour
{
    /// <summary>
    /// Static so the values outlive scene loads and can be read without a reference. The initial
    /// values apply when no PlayerPrefs key exists.
    /// </summary>
    public static bool sfxOn = true;
    public static bool musicOn = true;
    public static bool invertControls = false;
    public static bool squidMode = false;
    bool active;
    public MainMenuScript mms;
    /// <summary>
    /// Rows: 0 music, 1 sfx, 2 controls, 3 screen mode, 4 return.
    /// </summary>
    int selection;

    /// <summary>
    /// 0 is fullscreen, 1 a 622×480 window and 2 a 1243×960 window. The value is saved under
    /// "screenMode".
    /// </summary>
    int horizontalSelection = 0;

    [Header("images")]
    public Image music;
    public Image sound;
    public Image returnButton;
    public Sprite musicSprite;
    public Sprite noMusicSprite;
    public Sprite sfxSprite;
    public Sprite nosfxSprite;
    public Sprite returnSprite;
    public Sprite returnHighlightedSprite;

    [Header("texts")]
    public TextMeshProUGUI musicText;
    public TextMeshProUGUI sfxText;
    public TextMeshProUGUI controlsText;
    public TextMeshProUGUI screenMode;
    public TextMeshProUGUI fullscreen;
    public TextMeshProUGUI lowRes;
    public TextMeshProUGUI highRes;
    public Color32 highlightedColor;
    public Color32 normalColor;

    [Header("other")]
    public Animator controlsAnim;
    public MusicScript musicScript;
    public GameObject squid;
    

    // Use this for initialization
    void Start()
    {
        // Not saved, so squid mode turns off every time this scene loads.
        squidMode = false;
        // Saved values use 0 for off and anything else for on; a missing key leaves the static
        // default. Only the off sprite is set here, so the on case keeps the Image's current
        // sprite.
        if (PlayerPrefs.HasKey("music"))
        {
            if (PlayerPrefs.GetInt("music") == 0)
            {
                musicOn = false;
                music.sprite = noMusicSprite;
            }
            else
                musicOn = true;
        }
      
        if (PlayerPrefs.HasKey("sfx"))
        {
            if (PlayerPrefs.GetInt("sfx") == 0)
            {
                sfxOn = false;
                sound.sprite = nosfxSprite;
            }
            else
                sfxOn = true;
        }       

        if (PlayerPrefs.HasKey("invert"))
        {
            if (PlayerPrefs.GetInt("invert") == 0)
            {
                invertControls = false;
            }
            else
            {
                invertControls = true;
            }
            // The Animator is set only when a saved key exists. Otherwise it keeps its own
            // default.
            controlsAnim.SetBool("invert", invertControls);
        }

        //screen mode
        if (!mms.exitDisabled)
        {


            // Restoring goes through ChangeScreenSelection, which applies the resolution and
            // writes the key back. With no saved key this forces fullscreen at the monitor's
            // current resolution.
            if (PlayerPrefs.HasKey("screenMode"))
            {
                horizontalSelection = PlayerPrefs.GetInt("screenMode");
                ChangeScreenSelection();
            }
            else
            {
                horizontalSelection = 0;
                ChangeScreenSelection();
            }
        }
        else
            {
            // When exit is disabled, the screen-mode choices are greyed out and never applied or
            // saved here.
            lowRes.color = Color.grey;
            highRes.color = Color.grey;
            fullscreen.color = Color.grey;
        }


    }

    /// <summary>
    /// Starts the cursor on the music row every time the screen opens.
    /// </summary>
    public void Activate()
    {
        active = true;
        selection = 0;
        ChangeSelection();
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            //Secret
            if (Input.GetKeyDown(KeyCode.Alpha7))
            {
                // Key 7 toggles squid mode and shows or hides the squid object to match.
                squidMode = !squidMode;
                squid.SetActive(squidMode);
            }


            //move up and down
            if (Input.GetKeyDown(KeyCode.UpArrow) && selection >= 1)
            {
                selection--;
                ChangeSelection();
                mms.SoundMove();
            }
            if (Input.GetKeyDown(KeyCode.DownArrow) && selection <= 3)
            {
                selection++;
                ChangeSelection();
                mms.SoundMove();
            }

            //move left and right
            if(selection == 3 && !mms.exitDisabled)
            {
                // Left and right act only on row 3 and keep horizontalSelection within 0-2. Each
                // change is applied immediately.
                if (Input.GetKeyDown(KeyCode.RightArrow) && horizontalSelection <= 1)
                {
                    horizontalSelection++;
                    ChangeScreenSelection();
                }
                if (Input.GetKeyDown(KeyCode.LeftArrow) && horizontalSelection >= 1)
                {
                    horizontalSelection--;
                    ChangeScreenSelection();
                }

            }

            //press the button to toggle stuff
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                mms.SoundClick();
                // Row 3 has no confirm case. Only the arrow keys change it.
                switch (selection)
                {

                    case 0:
                        //music
                        musicOn = !musicOn;

                        if (musicOn)
                        {
                            PlayerPrefs.SetInt("music", 1);
                            music.sprite = musicSprite;
                            // Music changes go straight to the live AudioSource through
                            // musicScript. The sfx row below only flips the static flag and saves
                            // it.
                            musicScript.ToggleSound(true);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("music", 0);
                            music.sprite = noMusicSprite;
                            musicScript.ToggleSound(false);
                        }
                        break;
                    case 1:
                        //sfx
                        sfxOn = !sfxOn;

                        if (sfxOn)
                        {
                            PlayerPrefs.SetInt("sfx", 1);
                            sound.sprite = sfxSprite;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("sfx", 0);

                            sound.sprite = nosfxSprite;
                        }
                        break;

                    case 2:
                        //controls
                        invertControls = !invertControls;

                        if (invertControls)
                        {
                            PlayerPrefs.SetInt("invert", 1);
                        }
                        else
                        {
                            PlayerPrefs.SetInt("invert", 0);
                        }
                        controlsAnim.SetBool("invert", invertControls);
                        break;
                    case 4:
                        //return
                        Invoke("ActivateMainMenu", 0.1f);
                        active = false;
                        mms.CameraAnim("returnOptions");
                        break;
                }
            }
        }
    }

    void ActivateMainMenu()
    {
        mms.mainMenuActive = true;
    }

    /// <summary>
    /// Resets all three screen-mode labels, highlights one, applies the matching resolution and
    /// saves the index. The high window, 1243×960, is roughly twice the low one, 622×480, in each
    /// dimension.
    /// </summary>
    void ChangeScreenSelection()
    {
        lowRes.color = normalColor;
        highRes.color = normalColor;
        fullscreen.color = normalColor;

        switch (horizontalSelection)
        {
            case 0:
                fullscreen.color = highlightedColor;
                // Fullscreen reuses the monitor's current resolution rather than a fixed size.
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                break;
            case 1:
                lowRes.color = highlightedColor;
                Screen.SetResolution(622, 480, false);
                break;
            case 2:
                highRes.color = highlightedColor;
                Screen.SetResolution(1243, 960, false);
                break;
        }

        PlayerPrefs.SetInt("screenMode", horizontalSelection);
    }

    /// <summary>
    /// Resets every row, then highlights the selected one. The return row swaps its sprite instead
    /// of changing a text color.
    /// </summary>
    void ChangeSelection()
    {
        musicText.color = normalColor;
        sfxText.color = normalColor;
        controlsText.color = normalColor;
        screenMode.color = normalColor;
        returnButton.sprite = returnSprite;

        switch (selection)
        {
            case 0:
                musicText.color = highlightedColor;
                break;
            case 1:
                sfxText.color = highlightedColor;
                break;
            case 2:
                controlsText.color = highlightedColor;
                break;
            case 3:
                screenMode.color = highlightedColor;
                break;
            case 4:
                returnButton.sprite = returnHighlightedSprite;
                break;
        }
    }
}
