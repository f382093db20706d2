/*
 * Plays short effects for button presses and bites through one AudioSource kept alive across scene
 * loads, using the same single-instance Awake. Each call replaces the current clip, so a new sound
 * cuts off one that is still playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioClip ButtonSound;
    public AudioClip BiteSound;



    static SoundManager instance = null;

    void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void ButtonSoundClip()
    {
        GetComponent<AudioSource>().clip = ButtonSound;
        GetComponent<AudioSource>().Play();
    }
    public void BiteSoundClip()
    {
        GetComponent<AudioSource>().clip = BiteSound;
        GetComponent<AudioSource>().Play();
    }



}
