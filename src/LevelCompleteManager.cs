/*
 * Runs the level-complete screen: Start records the best time for the current level and unlocks
 * the next, and each button plays a click sound and fades to a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteManager : MonoBehaviour {

    public Button NextButton;
	// Use this for initialization
	void Start () {
        StarChecker();
        // With CurrentLevel 3 this writes Level4Locked = 0, unlocking level 4.
        PlayerPrefs.SetInt("Level" + (PlayerPrefs.GetInt("CurrentLevel") + 1) + "Locked", 0);
        PlayerPrefs.Save();

        if (PlayerPrefs.GetInt("CurrentLevel") == 10){
			NextButton.interactable = false;
		}
	}

	public void NextButtonPressed(){
			GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
			// CurrentLevel is advanced before the fade, so the Loading scene sees the next level;
			// Replay fades to the same scene without changing it.
			PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
			PlayerPrefs.Save();
			Initiate.Fade("Loading", Color.black, 2.0f);
	}

	public void MainMenuButtonPressed(){
		GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
		Initiate.Fade("MenuLoading", Color.black, 2.0f);
	}
	
	public void ReplayButtonPressed(){
		GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
		Initiate.Fade("Loading", Color.black, 2.0f);
	}

    void StarChecker(){
        // The stored maximum is replaced only by a greater CompleteTime: 80 over a stored 0
        // replaces it, 60 over 80 does not.
        if (PlayerPrefs.GetFloat("Level" + PlayerPrefs.GetInt("CurrentLevel") + "CompleteTime") > PlayerPrefs.GetFloat("Level" + PlayerPrefs.GetInt("CurrentLevel") + "MaxCompletedTime")){
            PlayerPrefs.SetFloat("Level" + PlayerPrefs.GetInt("CurrentLevel") + "MaxCompletedTime",PlayerPrefs.GetFloat("Level" + PlayerPrefs.GetInt("CurrentLevel") + "CompleteTime"));
			PlayerPrefs.Save();
		}
    }
}
