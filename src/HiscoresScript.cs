using UnityEngine;
using TMPro;

/// <summary>
/// The high-score screen: the best final scores, best first, one a row, kept in PlayerPrefs as
/// hiscore0, hiscore1 and so on; a confirm key returns to the main menu.
/// </summary>
public class HiscoresScript : MonoBehaviour
{
    bool active;
    public MainMenuScript mms;
    public TextMeshProUGUI[] rows;

    public void Activate()
    {
        active = true;
        for (int i = 0; i < rows.Length; i++)
            rows[i].text = (i + 1) + ". " + PlayerPrefs.GetInt("hiscore" + i);
    }

    /// <summary>
    /// Puts a score in its place in the table: each lower score moves down a row and the last one
    /// falls off.
    /// </summary>
    public void AddScore(int score)
    {
        for (int i = 0; i < rows.Length; i++)
        {
            int old = PlayerPrefs.GetInt("hiscore" + i);
            if (score > old)
            {
                PlayerPrefs.SetInt("hiscore" + i, score);
                score = old;
            }
        }
    }

    void Update()
    {
        if (active)
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                active = false;
                mms.CameraAnim("returnHighscores");
                mms.SoundClick();
                mms.Invoke("ActivateMenu", 0.1f);
            }
        }
    }
}
