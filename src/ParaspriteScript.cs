using UnityEngine;

/// <summary>
/// A parasprite on a rack; once told to go, it flies away from the given point every frame.
/// </summary>
public class ParaspriteScript : MonoBehaviour
{
    float speed = 4.0f;
    bool flying;
    Vector3 fleeFrom;

    public void FuckOff(Vector3 point)
    {
        fleeFrom = point;
        flying = true;
    }

    void Update()
    {
        if (flying)
            transform.position += (transform.position - fleeFrom).normalized * speed * Time.deltaTime;
    }
}
