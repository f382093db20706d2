using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types the story in its Text out a letter at a time. When the story has ended, the mission
/// starts through LevelManager.AfterStory on ScriptManager.
/// </summary>
public class Typewriter : MonoBehaviour {

    public float LetterDelay = 0.05f;

    private string story;

    void Start () {
        story = GetComponent<Text>().text;
        GetComponent<Text>().text = "";
        StartCoroutine(TypeStory());
    }

    IEnumerator TypeStory()
    {
        foreach (char letter in story)
        {
            GetComponent<Text>().text += letter;
            yield return new WaitForSeconds(LetterDelay);
        }
        // AfterStory hides the DialogBox that holds this object, so it runs on the LevelManager.
        LevelManager levelManager = GameObject.Find("ScriptManager").GetComponent<LevelManager>();
        levelManager.StartCoroutine(levelManager.AfterStory());
    }
}
