using UnityEngine;

/// <summary>
/// A rack of parasprites; the first hit scatters them, closes its door and removes the rack.
/// </summary>
public class ParaspriteHaverScript : MonoBehaviour
{

    public ParaspriteScript[] parasprites;
    public DoorParentScript correspondingDoor;

    bool canOnlyHitOnce;

    public GameObject colliderObject;
    // Use this for initialization
    void Start()
    {

    }

    public void GotHit()
    {
        // Guards against repeat hits during the 0.5 s before the object is destroyed.
        if (!canOnlyHitOnce)
        {
            canOnlyHitOnce = true;
            //Tells each of the parasprites that it has been hit
            foreach (ParaspriteScript p in parasprites)
            {
                //Passes in the position of the haver with a little offset so parasprites don't go to the exact same position as the rack
                p.FuckOff(transform.position + new Vector3(0.2f, 0, 0));
            }
            //Tell the corresponding door that it got hit
            correspondingDoor.CloseDoorParasprite();

            // The collider goes first so nothing hits the rack after 0.3 s, then the object itself
            // is destroyed at 0.5 s.
            Invoke("DeleteCol", 0.3f);
            Invoke("DeleteThis", 0.5f);
        }
    }
    void DeleteCol()
    {
        colliderObject.SetActive(false);
    }
    void DeleteThis()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
