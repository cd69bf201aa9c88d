using UnityEngine;

/// <summary>
/// A door of the level: paying it or hitting its parasprite rack closes it with the matching
/// animation.
/// </summary>
public class DoorParentScript : MonoBehaviour
{
    public Animator doorAnim;
    bool closed;

    public void CloseDoor(bool muffin)
    {
        if (muffin)
            Close("closeMuffin");
        else
            Close("closeBag");
    }

    public void CloseDoorParasprite()
    {
        Close("closeParasprite");
    }

    // A closed door stays closed, so a later payment or hit does nothing.
    void Close(string trigger)
    {
        if (!closed)
        {
            closed = true;
            doorAnim.SetTrigger(trigger);
        }
    }
}
