/*
 * Makes a falling bag react to its first 2D collision. It swaps to a landed sprite and, unless
 * noEffects is set, spawns particle objects and a sound, adds points, increments
 * ScoreController.moneyBagsCount and reports doorNumber to the ScrollController. The muffin flag
 * selects the alternate variant throughout: other sprites, other particles, and 150 points instead
 * of 100. doOnce makes every later collision do nothing.
 */
using UnityEngine;

public class MoneyBagScript : MonoBehaviour
{

    public Sprite landed;

    public Sprite muffinSprite;
    public Sprite muffinLanded;


    SpriteRenderer sr;

    public bool muffin;

    /// <summary>
    /// Passed to ScrollController.PayDoor, together with the muffin flag.
    /// </summary>
    public int doorNumber;

    bool doOnce;
    /// <summary>
    /// When true, landing only swaps the sprite. It adds no particles, sound, score, counter
    /// increase or PayDoor call.
    /// </summary>
    public bool noEffects;

    public GameObject bits;
    public GameObject mufin;

    public GameObject kaching;
    // Use this for initialization
    void Start()
    {
        // Requires a SpriteRenderer on the same object. The muffin sprite is applied here, before
        // any collision.
        sr = GetComponent<SpriteRenderer>();
        if (muffin)
            sr.sprite = muffinSprite;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!doOnce)
        {
            if (!muffin)
            {
                sr.sprite = landed;
                if (!noEffects)
                {
                    // One burst always spawns, plus two independent 50% chances of another. That
                    // gives 1 to 3 bursts, 2 on average. Z of -5 places them apart from the bag's
                    // own depth.
                    Instantiate(bits, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    if (Random.Range(0, 1f) > 0.5f)
                    {
                        Instantiate(bits, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    }
                    if (Random.Range(0, 1f) > 0.5f)
                    {
                        Instantiate(bits, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    }

                    Instantiate(kaching, transform.position, Quaternion.identity);

                    // Looks the controllers up by object name on every landing, so the scene needs
                    // objects named exactly "ScoreController" and "ScrollController".
                    GameObject.Find("ScoreController").GetComponent<ScoreController>().UpdateScore(100);
                    ScoreController.moneyBagsCount++;
                    GameObject.Find("ScrollController").GetComponent<ScrollController>().PayDoor(doorNumber, muffin);
                }
            }
            else
            {
                sr.sprite = muffinLanded;
                if (!noEffects)
                {
                    Instantiate(mufin, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    if (Random.Range(0, 1f) > 0.5f)
                    {
                        Instantiate(mufin, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    }
                    if (Random.Range(0, 1f) > 0.5f)
                    {
                        Instantiate(mufin, new Vector3(transform.position.x, transform.position.y, -5), Quaternion.identity);
                    }
                    Instantiate(kaching, transform.position, Quaternion.identity);

                    GameObject.Find("ScoreController").GetComponent<ScoreController>().UpdateScore(150);
                    ScoreController.moneyBagsCount++;
                    GameObject.Find("ScrollController").GetComponent<ScrollController>().PayDoor(doorNumber, muffin);
                }
            }
            // Set after either branch, even when noEffects skipped the effects, so a bag lands
            // only once.
            doOnce = true;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
