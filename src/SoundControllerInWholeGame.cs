/*
 * Applies the saved sound preference on load and lets callers start or stop the music source.
 */
using UnityEngine;

public class SoundControllerInWholeGame : MonoBehaviour
{


    public AudioSource AudioLisner;
    public AudioSource Music;
    void Awake()
    {
        // GetInt returns 0 when SoundOn was never saved, so the AudioLisner source starts enabled
        // by default.
        if (PlayerPrefs.GetInt("SoundOn") == 0)
        {


            AudioLisner.enabled = true;

        }
        else
        {



            AudioLisner.enabled = false;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AccSoundOn()
    {

        Music.Play();
    }

    public void AccSoundOFf()
    {

        Music.Stop();
    }
}
