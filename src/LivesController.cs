using UnityEngine;

/// <summary>
/// The player's lives for the run; the main menu sets them to 4 each time it loads.
/// </summary>
public class LivesController : MonoBehaviour
{
    public static int lives;
}
