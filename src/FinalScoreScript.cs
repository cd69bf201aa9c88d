using UnityEngine;
using TMPro;

/// <summary>
/// The final score screen the menu opens on after a run: shows the run's score and bag count, and
/// on a confirm key records the score in the high scores, clears the run and returns to the menu.
/// </summary>
public class FinalScoreScript : MonoBehaviour
{
    public bool active;
    public MainMenuScript mms;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI bagsText;

    void Update()
    {
        if (active)
        {
            scoreText.text = "Score: " + ScoreController.score;
            bagsText.text = "Bags: " + ScoreController.moneyBagsCount;

            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.Return))
            {
                mms.hs.AddScore(ScoreController.score);
                MainMenuScript.startWithScores = false;
                ScoreController.score = 0;
                ScoreController.moneyBagsCount = 0;
                active = false;
                mms.CameraAnim("returnFinalScore");
                mms.SoundClick();
                mms.Invoke("ActivateMenu", 0.1f);
            }
        }
    }
}
