using UnityEngine;

/// <summary>
/// Holds the level's doors, found by name; hands each payment to its door.
/// </summary>
public class ScrollController : MonoBehaviour
{
    public DoorParentScript[] doors;

    public void PayDoor(int doorNumber, bool muffin)
    {
        doors[doorNumber].CloseDoor(muffin);
    }
}
