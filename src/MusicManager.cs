/*
 * Plays the songs array as background music that survives scene loads, with only one live copy.
 * Awake keeps the first instance and destroys any later copy. Update restarts playback whenever
 * the AudioSource stops. The public methods let the UI pause, skip or pick a clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour {
    public AudioClip[] songs;
    public int currentSong;


    static MusicManager instance = null;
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

    void Start () {
        DontDestroyOnLoad(gameObject);
    }

	void Update () {
        if (!GetComponent<AudioSource>().isPlaying)
        {
            // The modulo keeps the index in range: with 3 songs, 5 becomes 2. Update never
            // advances currentSong, so a song that ends is played again.
            currentSong = currentSong % songs.Length;
            GetComponent<AudioSource>().clip = songs[currentSong];
            GetComponent<AudioSource>().Play();
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void pauseMusic()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
    }

    public void resumeMusic()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
    }

    public void changeMusic()
    {
        GetComponent<AudioSource>().Stop();
        // Advances cyclically: with 3 songs, index 2 wraps to 0.
        if (currentSong < songs.Length - 1)
        {
            currentSong += 1;
        }
        else
        {
            currentSong = 0;
        }
        GetComponent<AudioSource>().clip = songs[currentSong];
        GetComponent<AudioSource>().Play();
    }

    public void StopWatchSound()
    {
        GetComponent<AudioSource>().clip = songs[1];
        GetComponent<AudioSource>().Play();
    }
    
    public void backgroundSound()
    {
        GetComponent<AudioSource>().clip = songs[0];
        GetComponent<AudioSource>().Play();
    }
}
