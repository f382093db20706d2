using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuLoading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Time is reset so the 8-second splash wait runs even if an earlier scene left the game
        // paused. The splash then fades to "Menu".
        Time.timeScale = 1.0f;
        StartCoroutine(Play());
    }
    IEnumerator Play()
    {
        yield return new WaitForSeconds(8f);
        Initiate.Fade("Menu", Color.black, 2.0f);
    }
}
