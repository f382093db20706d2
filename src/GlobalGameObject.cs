/*
 * Keeps a single persistent copy of this object across scene loads and, on first run, seeds
 * PlayerPrefs with progress defaults for ten levels. Awake decides which copy survives, and
 * OnDestroy frees the slot only for that copy.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour {

	private static GlobalGameObject instance = null;

	void Awake () {

		// A copy arriving with a reloaded scene is destroyed at once, so the first instance stays
		// the only one.
		if (instance)
		{
			DestroyImmediate (gameObject);
		}
		else {
			DontDestroyOnLoad (gameObject);
			instance = this;
		}
		
	}

	void Start () {
		// The marker key gates the seeding, so this block leaves existing progress alone; deleting
		// that key resets every level on the next start.
		if (PlayerPrefs.HasKey("settingsDone000015"))
		{


		}else { 


			PlayerPrefs.SetInt("settingsDone000015", 24179);
			// A Locked value of 0 means open, the same value LevelCompleteManager writes to unlock
			// the next level; only level 1 starts open.
			PlayerPrefs.SetInt("Level1Locked", 0);
			PlayerPrefs.SetInt("Level2Locked", 1);
			PlayerPrefs.SetInt("Level3Locked", 1);
			PlayerPrefs.SetInt("Level4Locked", 1);
			PlayerPrefs.SetInt("Level5Locked", 1);
			PlayerPrefs.SetInt("Level6Locked", 1);
			PlayerPrefs.SetInt("Level7Locked", 1);
			PlayerPrefs.SetInt("Level8Locked", 1);
			PlayerPrefs.SetInt("Level9Locked", 1);
			PlayerPrefs.SetInt("Level10Locked", 1);
			PlayerPrefs.SetFloat("Level1Time", 100.0f);
			PlayerPrefs.SetFloat("Level2Time", 120.0f);
			PlayerPrefs.SetFloat("Level3Time", 100.0f);
			PlayerPrefs.SetFloat("Level4Time", 150.0f);
			PlayerPrefs.SetFloat("Level5Time", 150.0f);
			PlayerPrefs.SetFloat("Level6Time", 150.0f);
			PlayerPrefs.SetFloat("Level7Time", 170.0f);
			PlayerPrefs.SetFloat("Level8Time", 150.0f);
			PlayerPrefs.SetFloat("Level9Time", 170.0f);
			PlayerPrefs.SetFloat("Level10Time", 150.0f);
			PlayerPrefs.SetFloat("Level1MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level2MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level3MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level4MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level5MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level6MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level7MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level8MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level9MaxCompletedTime", 0.0f);
			PlayerPrefs.SetFloat("Level10MaxCompletedTime", 0.0f);
			PlayerPrefs.Save();

		}
		DontDestroyOnLoad(gameObject);
	}
	
	void OnDestroy()
	{
		// Destroying a duplicate leaves the registered instance in place.
		if (instance == this)
		{
			instance = null;
		}
	}
}
