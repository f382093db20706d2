// Stand-in for the outside scene-fade script: nothing is drawn. A fade waits the given seconds
// of game time, then loads the scene; calls made while a fade runs are ignored.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    static Fader fader;

    public static void Fade(string scene, Color color, float time)
    {
        if (fader)
            return;
        fader = new GameObject("Fader").AddComponent<Fader>();
        fader.StartCoroutine(fader.FadeTo(scene, time));
    }
}

// Lives in the scene it fades out of, so the load that it starts also ends it.
public class Fader : MonoBehaviour
{
    public IEnumerator FadeTo(string scene, float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(scene);
    }
}
