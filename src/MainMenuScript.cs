/*
 * Runs the title menu. It holds a cursor over two columns of three entries, reads the arrow keys
 * each frame and eases a horseshoe marker toward the chosen slot. On a confirm key it either
 * starts a timed star transition or hands control to another screen through a camera Animator
 * trigger. The mainMenuActive flag gates all of that input: it is cleared when another screen
 * takes over, and set back either by ActivateMenu here or by other scripts writing it directly.
 * Delayed Invoke calls let the camera animation start before the next screen begins reading keys.
 * Hidden number keys pick a starting level, which is shown through cheatSprites and used when the
 * transition timer runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{

    /// <summary>
    /// Level number chosen through the hidden keys. Update keeps it within 1 to 5, and the same
    /// value decides how many cheatSprites are lit and which LevelNIntro scene loads.
    /// </summary>
    private int cheatSelect = 1;
    public GameObject splort;
    private bool cheating;
    public SpriteRenderer[] cheatSprites;

    /// <summary>
    /// Column holding the cursor. True is the left column (start, instructions, options as rows
    /// 0-2); false is the right column (highscores, about, exit).
    /// </summary>
    private bool left = true;
    public bool mainMenuActive = true;

    private Color32 activeColor = new Color32(255, 255, 255, 255);
    /// <summary>
    /// Alpha 170 of 255 draws unselected images at about two-thirds opacity, while activeColor is
    /// fully opaque.
    /// </summary>
    private Color32 inactiveColor = new Color32(255, 255, 255, 170);

    /// <summary>
    /// Running velocity for SmoothDamp, kept between frames so the marker eases toward its target.
    /// Every row target shares it, so a new row continues from the current speed.
    /// </summary>
    Vector3 horseshoeVelocity = Vector3.zero;

    /// <summary>
    /// Static so it survives a scene load. If it is true when this scene starts, Start opens the
    /// final-score view instead of the menu.
    /// </summary>
    public static bool startWithScores;
    /// <summary>
    /// Row index 0-2, clamped by the arrow handlers. Together with left it names one of the six
    /// entries.
    /// </summary>
    int selection = 0;
    bool aboutScreen;
    public FinalScoreScript fss;
    public Image s1;
    public Image s2;
    public Image s3;
    public TextMeshProUGUI t1;
    public TextMeshProUGUI t2;
    public TextMeshProUGUI t3;
    public Image s4;
    public Image s5;
    public Image s6;
    public TextMeshProUGUI t4;
    public TextMeshProUGUI t5;
    public TextMeshProUGUI t6;

    public Animator cameraAnim;

    public Color32 textActiveColor;
    public Color32 textInactiveColor;
    public Color32 textDisabledColor;

    public GameObject horseshoes;
    /// <summary>
    /// Captured once in Start from the marker's scene position. Every slot target is an offset from
    /// it: rows step 1.05 units down and the right column sits 5.02 units across.
    /// </summary>
    Vector3 horseshoeStartPos;

    public Animator starTrans;

    /// <summary>
    /// Seconds between confirming start or exit and acting on it. It counts down only while
    /// starTransitioning is true.
    /// </summary>
    float starTransTimer = 1.6f;
    bool starTransitioning;
    /// <summary>
    /// Cleared once start or exit is confirmed, so movement, cheat and confirm keys are ignored for
    /// the rest of the transition.
    /// </summary>
    bool canSelect = true;

    public MusicScript menuMusic;
    public GameObject soundClick;
    public GameObject soundMove;

    /// <summary>
    /// When true, the bottom-right entry cannot be confirmed and its text is drawn in
    /// textDisabledColor. OptionsMenuScript also reads this flag to grey out and skip its
    /// screen-mode row.
    /// </summary>
    public bool exitDisabled;
    
    [Header("The other menu scripts!!")]
    public OptionsMenuScript os;
    public InstructionsMenuScript inS;
    public HiscoresScript hs;

    // Use this for initialization
    void Start()
    {
        // Resets shared run state each time this scene loads: 4 lives, a closest time of 5
        // seconds, and timeScale 1 so time runs at normal speed even if an earlier scene changed
        // it.
        LivesController.lives = 4;
        ScoreController.currentClosestTime = 5.0f;
        Time.timeScale = 1.0f;
        // In score mode the camera moves to the final-score view and the menu stays inactive.
        // Input then belongs to fss through its active flag.
        if (startWithScores)
        {
            CameraAnim("startFinalScore");
            mainMenuActive = false;
            fss.active = true;
        }

        // Paints the first highlight (left column, row 0) before the first frame.
        ChangeSelection();
        // Must run before Update, because every marker target is computed from this position.
        horseshoeStartPos = horseshoes.transform.position;
    }
    /// <summary>
    /// Does nothing until cheating is set. Otherwise it spawns a splort instance, disables every
    /// cheatSprite and enables the first cheatSelect of them. For example, cheatSelect 3 lights
    /// indexes 0, 1 and 2. The array needs at least five entries for the top case.
    /// </summary>
    void UpdateCheatSprites()
    {
        if (cheating)
        {
            Instantiate(splort);
            foreach (SpriteRenderer s in cheatSprites)
                s.enabled = false;
            switch (cheatSelect)
            {
                case 1:
                    cheatSprites[0].enabled = true;
                    break;
                case 2:
                    cheatSprites[0].enabled = true;
                    cheatSprites[1].enabled = true;
                    break;
                case 3:
                    cheatSprites[0].enabled = true;
                    cheatSprites[1].enabled = true;
                    cheatSprites[2].enabled = true;
                    break;
                case 4:
                    cheatSprites[0].enabled = true;
                    cheatSprites[1].enabled = true;
                    cheatSprites[2].enabled = true;
                    cheatSprites[3].enabled = true;
                    break;
                case 5:
                    cheatSprites[0].enabled = true;
                    cheatSprites[1].enabled = true;
                    cheatSprites[2].enabled = true;
                    cheatSprites[3].enabled = true;
                    cheatSprites[4].enabled = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Spawns a one-off sound object at the menu's position. It is public so OptionsMenuScript can
    /// reuse the menu's sounds.
    /// </summary>
    public void SoundClick()
    {
        Instantiate(soundClick, transform.position, Quaternion.identity);
    }
    public void SoundMove()
    {
        Instantiate(soundMove, transform.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        //Detect button presses
        if (mainMenuActive)
        {
            // Guards only key handling. The marker easing below keeps running during a transition.
            if (canSelect)
            {
                // Key 7 turns on level select and shows the current level. Pressing it again only
                // redraws the indicator.
                if (Input.GetKeyDown(KeyCode.Alpha7))
                {
                    cheating = true;
                    UpdateCheatSprites();
                }

                // Key 8 raises and key 6 lowers the level by one, only while cheating and only
                // inside 1-5. For example, at level 5 another press of 8 is ignored.
                if (Input.GetKeyDown(KeyCode.Alpha8) && cheating && cheatSelect < 5)
                {
                    cheatSelect++;
                    UpdateCheatSprites();
                }
                if (Input.GetKeyDown(KeyCode.Alpha6) && cheating && cheatSelect > 1)
                {
                    cheatSelect--;
                    UpdateCheatSprites();
                }

                if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    // Down moves one row and clamps at 2 rather than wrapping. The move sound
                    // still plays when the clamp leaves the row unchanged.
                    selection++;
                    if (selection > 2)
                        selection = 2;
                    ChangeSelection();

                    SoundMove();
                }
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    selection--;
                    if (selection < 0)
                        selection = 0;
                    ChangeSelection();

                    SoundMove();
                }

                // Left and right only switch columns and keep the row, so row 2 on the left
                // becomes row 2 on the right.
                if(Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    left = true;
                    ChangeSelection();
                    SoundMove();
                }
                if(Input.GetKeyDown(KeyCode.RightArrow))
                {
                    left = false;
                    ChangeSelection();
                    SoundMove();
                }
            }

            //Horseshoe toggling
            if (left)
            {
                // X is set straight to the column's position every frame, so a column change jumps
                // sideways. SmoothDamp then eases only the vertical part over about 0.04 s. For
                // example, row 1 targets startY − 1.05 and row 2 targets startY − 2.1.
                horseshoes.transform.position = new Vector3(horseshoeStartPos.x, horseshoes.transform.position.y, horseshoes.transform.position.z);
                switch (selection)
                {
                    case 0:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, horseshoeStartPos, ref horseshoeVelocity, 0.04f);
                        break;
                    case 1:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, new Vector3(horseshoeStartPos.x, horseshoeStartPos.y - 1.05f, horseshoeStartPos.z), ref horseshoeVelocity, 0.04f);
                        break;
                    case 2:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position,new Vector3(horseshoeStartPos.x, horseshoeStartPos.y - 2.1f, horseshoeStartPos.z), ref horseshoeVelocity, 0.04f);
                        break;
                }
            }
            else
            {
                // The right column uses the same three row targets, shifted 5.02 units to the
                // right of the start position.
                horseshoes.transform.position = new Vector3(horseshoeStartPos.x + 5.02f, horseshoes.transform.position.y, horseshoes.transform.position.z);
                switch (selection)
                {
                    case 0:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, new Vector3(horseshoeStartPos.x + 5.02f, horseshoeStartPos.y, horseshoeStartPos.z), ref horseshoeVelocity, 0.04f);
                        break;
                    case 1:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, new Vector3(horseshoeStartPos.x + 5.02f, horseshoeStartPos.y - 1.05f, horseshoeStartPos.z), ref horseshoeVelocity, 0.04f);
                        break;
                    case 2:
                        horseshoes.transform.position = Vector3.SmoothDamp(horseshoes.transform.position, new Vector3(horseshoeStartPos.x + 5.02f, horseshoeStartPos.y - 2.1f, horseshoeStartPos.z), ref horseshoeVelocity, 0.04f);
                        break;
                }
            }

            // A, S, D and Return all confirm. canSelect is checked inside, so the keys do nothing
            // during a transition.
            if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                if (canSelect)
                {
                    if (left)
                    {
                        // Start does not load a scene here. It fades the music, fires the star
                        // animation and arms the countdown, and the starTransitioning block below
                        // loads the level when the timer reaches zero.
                        if (selection == 0)
                        {
                            //start start start
                            menuMusic.fading = true;
                            starTransitioning = true;
                            canSelect = false;
                            starTrans.SetTrigger("transition");

                            SoundClick();
                        }
                        if(selection == 1)
                        {
                            //instructions                           
                            CameraAnim("goInstructions");
                            // The instructions screen is activated 0.3 s later, after the camera
                            // has begun moving. The menu stops reading input immediately.
                            Invoke("ActivateInstructions", 0.3f);
                            mainMenuActive = false;
                        }
                        if(selection == 2)
                        {
                            //options
                            CameraAnim("goOptions");
                            // Options is activated in the same frame, with no delay.
                            os.Activate();
                            mainMenuActive = false;
                            SoundClick();
                        }
                    }
                    else
                    {
                        if (selection == 0)
                        {
                            //highscores
                            CameraAnim("goHighscores");
                            Invoke("ActivateHiScoresScreen", 0.3f);
                            mainMenuActive = false;
                            SoundClick();
                        }
                        if(selection == 1)
                        {
                            //about
                            CameraAnim("goAbout");
                            Invoke("ActivateAboutScreen", 0.3f);
                            mainMenuActive = false;
                            SoundClick();
                        }
                        // Exit reuses the start transition. The countdown block reads selection 2
                        // and quits instead of loading a level.
                        if(selection == 2 && !exitDisabled)
                        {
                            //exit
                            menuMusic.fading = true;
                            starTransitioning = true;
                            canSelect = false;
                            starTrans.SetTrigger("transition");
                            SoundClick();
                        }
                    }
                }                
            }

            // Because canSelect is now false, selection and cheatSelect cannot change, so their
            // values at confirm time decide the outcome. For example, with cheating on and
            // cheatSelect 4, Level4Intro loads 1.6 s after the confirm; without cheating it is
            // Level1Intro.
            if (starTransitioning)
            {
                starTransTimer -= Time.deltaTime;
                if (starTransTimer <= 0.0f)
                {
                    //start game
                    if (selection == 0)
                    {
                        if (cheating)
                        {
                            switch (cheatSelect)
                            {
                                case 1:
                                    SceneManager.LoadScene("Level1Intro");
                                    break;
                                case 2:
                                    SceneManager.LoadScene("Level2Intro");
                                    break;
                                case 3:
                                    SceneManager.LoadScene("Level3Intro");
                                    break;
                                case 4:
                                    SceneManager.LoadScene("Level4Intro");
                                    break;
                                case 5:
                                    SceneManager.LoadScene("Level5Intro");
                                    break;
                            }
                        }
                        else
                            SceneManager.LoadScene("Level1Intro");
                    }
                    //quit game
                    if (selection == 2)
                    {
                        // Ends a standalone player. It has no effect when running inside the Unity
                        // editor.
                        Application.Quit();
                    }
                }
            }

        }

        // Read outside the mainMenuActive check because the menu is inactive while the about
        // screen shows. aboutScreen is cleared at once so repeated presses are ignored, and the
        // menu resumes 0.3 s later. The delay that sets aboutScreen also stops the keypress that
        // opened the screen from closing it in the same frame.
        if (aboutScreen)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                CameraAnim("returnAbout");
                SoundClick();
                Invoke("ActivateMenu", 0.3f);
                aboutScreen = false;
            }
        }

    }

    /// <summary>
    /// This and the next three methods are called through Invoke by string name, so renaming any of
    /// them silently breaks those calls.
    /// </summary>
    void ActivateInstructions()
    {
        inS.Activate();
    }
    void ActivateMenu()
    {
        mainMenuActive = true;
    }
    void ActivateHiScoresScreen()
    {
        hs.Activate();
    }
    void ActivateAboutScreen()
    {
        aboutScreen = true;
    }

    /// <summary>
    /// Public so other screens can drive the shared camera. The trigger string must exist in the
    /// camera's Animator controller.
    /// </summary>
    public void CameraAnim(string trigger)
    {
        cameraAnim.SetTrigger(trigger);
    }

    /// <summary>
    /// Dims the whole inactive column first, then lights only the selected row in the current
    /// column. The exit override comes last so it wins over a highlight. For example, with left
    /// false and selection 2, s6 and t6 become active, then t6 is recolored with textDisabledColor
    /// when exitDisabled is true.
    /// </summary>
    void ChangeSelection()
    {
        if (left)
        {
            s4.color = inactiveColor;
            s5.color = inactiveColor;
            s6.color = inactiveColor;
            t4.color = textInactiveColor;
            t5.color = textInactiveColor;
            t6.color = textInactiveColor;

            if (selection == 0)
            {
                s1.color = activeColor;                
                s2.color = inactiveColor;
                s3.color = inactiveColor;
                t1.color = textActiveColor;
                t2.color = textInactiveColor;
                t3.color = textInactiveColor;
            }
            if (selection == 1)
            {
                s1.color = inactiveColor;               
                s2.color = activeColor;
                s3.color = inactiveColor;
                t1.color = textInactiveColor;
                t2.color = textActiveColor;
                t3.color = textInactiveColor;
            }
            if (selection == 2)
            {
                s1.color = inactiveColor;
                s2.color = inactiveColor;
                s3.color = activeColor;
                t1.color = textInactiveColor;
                t2.color = textInactiveColor;
                t3.color = textActiveColor;
            }
        }
        else
        {
            s1.color = inactiveColor;
            s2.color = inactiveColor;
            s3.color = inactiveColor;
            t1.color = textInactiveColor;
            t2.color = textInactiveColor;
            t3.color = textInactiveColor;

            if (selection == 0)
            {
                s4.color = activeColor;                
                s5.color = inactiveColor;
                s6.color = inactiveColor;
                t4.color = textActiveColor;
                t5.color = textInactiveColor;
                t6.color = textInactiveColor;
            }
            if (selection == 1)
            {
                s4.color = inactiveColor;                 
                s5.color = activeColor;
                s6.color = inactiveColor;
                t4.color = textInactiveColor;
                t5.color = textActiveColor;
                t6.color = textInactiveColor;
            }
            if (selection == 2)
            {
                s4.color = inactiveColor;
                s5.color = inactiveColor;
                s6.color = activeColor;
                t4.color = textInactiveColor;
                t5.color = textInactiveColor;
                t6.color = textActiveColor;
            }

        }
        if (exitDisabled)
        {
            t6.color = textDisabledColor;
        }
    }


}
