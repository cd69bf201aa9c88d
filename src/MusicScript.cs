/*
 * Keeps the music AudioSource volume in line with OptionsMenuScript.musicOn. Once fading is set,
 * it lowers the volume linearly at fadeSpeed per second.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
    /// <summary>
    /// Current fade level. It starts at full and is not reset by ToggleSound.
    /// </summary>
    float fadeFloat = 1.0f;
    AudioSource aSource;
    public float fadeSpeed = 1.0f;
    public bool fading;
    // Use this for initialization
    void Start()
    {
        aSource = GetComponent<AudioSource>();
        if (!OptionsMenuScript.musicOn)
            aSource.volume = 0;
    }

    public  void ToggleSound(bool musicOn)
    {
        if (musicOn)
            aSource.volume = 1.0f;
        else
            aSource.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (fading)
        {
            // With fadeSpeed 1, the volume goes from 1 to 0 in one second. When music is off the
            // level still falls, but the volume is left at 0.
            fadeFloat -= Time.deltaTime * fadeSpeed;

            if (OptionsMenuScript.musicOn)
                aSource.volume = fadeFloat;
        }
    }
}
