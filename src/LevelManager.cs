/*
 * Runs one level: Start reads the chosen level and its time limit from PlayerPrefs and shows that
 * level's object and story dialog. AfterStory, once run as a coroutine, moves the player to the
 * spawn point, starts the countdown and aims the guide arrow. Update ticks the timer, which starts
 * LevelFailed when time runs out, and LevelComplete first saves the remaining time. Both end
 * coroutines wait two seconds, fade to a result scene and request an interstitial ad, while the
 * button handlers switch Time.timeScale and the MusicManager volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// One-based level number that indexes Level as CurrentLevel - 1, so it must lie between 1 and
    /// Level.Length. GetInt in Start gives 0 for a missing key, which would make that index -1.
    /// </summary>
    public int CurrentLevel;
    public GameObject[] Level;
    public Transform Player;
    public GameObject DialogBox;
    public GameObject Arrow;
    public GameObject PauseButton;
    public GameObject PausePanel;

    /// <summary>
    /// Seconds left, loaded per level and counted down only while ActiveTimer is set. Its value at
    /// the moment a level ends is what LevelComplete stores.
    /// </summary>
    public float MissionTime;
    public Text TimerText;
    public int Minutes;
    public int Seconds;
    public bool ActiveTimer;
    public GameObject TimeContainer;

   


    void Start()
    {
        CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");
        LevelInitialization();
        MissionTime = PlayerPrefs.GetFloat("Level" + CurrentLevel + "Time");
        

    }
    void Update()
    {
        Timer();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseButtonPressed();
        }
    }
    private void LevelInitialization()
    {
        Level[CurrentLevel - 1].SetActive(true);
        DialogBox.transform.Find("Typewriter (" + CurrentLevel + ")").gameObject.SetActive(true);
    }
   // After Mission Start
    public IEnumerator AfterStory()
    {
        yield return new WaitForSeconds(0.5f);
        Player.position = Level[CurrentLevel - 1].transform.Find("SpawnPoint").position;
        Player.rotation = Level[CurrentLevel - 1].transform.Find("SpawnPoint").rotation;
        DialogBox.SetActive(false);
        ActiveTimer = true;
        PauseButton.SetActive(true);

        // Levels 2, 6 and 10 point the arrow at the level's EndPoint, and the other listed levels
        // at its GlowPoint. A level outside 1 to 10 leaves the arrow's target as it was.
        switch (CurrentLevel)
        {
            case 1:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("GlowPoint");
                break;
            case 2:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("EndPoint");
                break;
            case 3:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("GlowPoint");
                break;
            case 4:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("GlowPoint");
                break;
            case 5:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("GlowPoint");
                break;
            case 6:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("EndPoint");
                break;   
            case 7:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("GlowPoint");
                break;
            case 8:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("GlowPoint");
                break;
            case 9:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("GlowPoint");
                break;
            case 10:
                Arrow.GetComponent<LookAtTargetController>().Target = Level[CurrentLevel - 1].transform.Find("EndPoint");
                break;
        }
    }
    // When Level Complete 
    public IEnumerator LevelComplete()
    {
        ActiveTimer = false;
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 1.00f;
        // Saved before the wait so the stored value matches the moment of completion; level 2
        // finished with 42.5 s left stores 42.5 under "Level2CompleteTime".
        PlayerPrefs.SetFloat("Level" + CurrentLevel + "CompleteTime", MissionTime);
        PlayerPrefs.Save();
        yield return new WaitForSeconds(2);
        Initiate.Fade("LevelComplete", Color.black, 2.0f);
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();



    }

    // When Level Failed 
    public IEnumerator LevelFailed()
    {
        ActiveTimer = false;
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 1.00f;
        yield return new WaitForSeconds(2);
        Initiate.Fade("LevelFailed", Color.black, 2.0f);
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();


    }


    // Pause Button 
    public void PauseButtonPressed()
    {
        PausePanel.SetActive(true);
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 1.00f;
        // A time scale of zero makes Time.deltaTime zero, which freezes Timer's countdown and
        // stalls WaitForSeconds in running coroutines until ResumeButtonPressed sets it back to 1.
        Time.timeScale = 0;
        FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();


    }
    
    // Resume Button
    public void ResumeButtonPressed()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
        // Gameplay music plays at 0.1, while the pause panel, result screens and menu raise it to
        // 1.
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 0.1f;
    }
    
    //Replay Button 
    public void ReplayButtonPressed()
    {
        // The scene is chosen by build index, so reordering the build settings changes what this
        // opens.
        SceneManager.LoadScene(4);
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 1.00f;
        // Replay sits on the pause panel, which stopped game time; the reloaded level needs it.
        Time.timeScale = 1;
    }
    //Main Menu Button 
    public void MainMenuButtonPressed()
    {
        GameObject.Find("MusicManager").GetComponent<AudioSource>().volume = 1.00f;
        SceneManager.LoadScene(1);
    }

    // Timer Function
    private void Timer()
    {
        if (ActiveTimer)
        {
            MissionTime -= Time.deltaTime;
            // The cast applies before the division, so 125.7 s becomes 125, giving 2 minutes and 5
            // seconds, shown as "2:5" without zero padding.
            Minutes = (int)MissionTime / 60;
            Seconds = (int)MissionTime % 60;
            TimerText.text = Minutes + ":" + Seconds; // Live Time Text
            TimeContainer.SetActive(true);
            // The level fails once less than one second is left, which is when the display reads
            // 0:0. LevelFailed stops the timer, so it starts once.
            if (MissionTime < 1)
            {
                StartCoroutine(LevelFailed());
            }
        }
        else
        {
            // Before the story ends and after the level ends, the time display stays hidden.
            TimeContainer.SetActive(false);
        }


    }
}
