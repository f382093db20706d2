/*
 * Runs the level-failed screen: Start resets the persistent music player to full volume and its
 * first song, and the buttons fade to the menu or loading scene with a click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelFailedManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 1f;
		GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong = 0;
		// The clip is assigned here without a Play call.
		GameObject.Find("MusicManager").GetComponent<AudioSource>().clip = GameObject.Find("MusicManager").GetComponent<MusicManager>().songs[GameObject.Find("MusicManager").GetComponent<MusicManager>().currentSong];
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void MainMenuButtonPressed(){
			Initiate.Fade("MenuLoading", Color.black, 2.0f);
			GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
	}
	
	public void ReplayButtonPressed(){
			Initiate.Fade("Loading", Color.black, 2.0f);
			GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
	}

	/// <summary>
	/// Only plays the click sound; it loads no scene.
	/// </summary>
	public void MoreGamesButtonPressed(){
			GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
	}
}
