using UnityEngine;

/// <summary>
/// The instructions screen; a confirm key returns to the main menu.
/// </summary>
public class InstructionsMenuScript : MonoBehaviour
{
    bool active;
    public MainMenuScript mms;

    public void Activate()
    {
        active = true;
    }

    void Update()
    {
        if (active)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                active = false;
                mms.CameraAnim("returnInstructions");
                mms.SoundClick();
                // Delayed as the options screen returns, so this press does not also confirm a
                // menu entry.
                mms.Invoke("ActivateMenu", 0.1f);
            }
        }
    }
}
