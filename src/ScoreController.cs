using UnityEngine;
using TMPro;

/// <summary>
/// The level's score display, found by name. The run's figures are static so they outlive the
/// scene load and the final score screen can read them.
/// </summary>
public class ScoreController : MonoBehaviour
{
    public static float currentClosestTime;
    public static int moneyBagsCount;
    public static int score;

    public TextMeshProUGUI scoreText;

    public void UpdateScore(int amount)
    {
        score += amount;
        scoreText.text = score.ToString();
    }
}
