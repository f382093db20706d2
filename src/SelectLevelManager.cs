using UnityEngine;

/// <summary>
/// Level select menu: an unlocked level becomes CurrentLevel and the Loading scene opens, while a
/// locked one shows an alert.
/// </summary>
public class SelectLevelManager : MonoBehaviour {

	public void LevelButtonPressed(int level){
		GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
		// "LevelNLocked" is 0 when unlocked and 1 when locked, as GlobalGameObject writes it.
		if (PlayerPrefs.GetInt("Level" + level + "Locked") == 0){
			PlayerPrefs.SetInt("CurrentLevel", level);
			PlayerPrefs.Save();
			Initiate.Fade("Loading", Color.black, 2.0f);
		}else{
			PopUpManager popUp = GameObject.Find("PopupCanvas").GetComponent<PopUpManager>();
			popUp.popUpHeadingText.text = "Alert";
			popUp.popUpMessageText.text = "This level is locked. Complete the levels before it first.";
			popUp.DisplayPopUp();
		}
	}
}
