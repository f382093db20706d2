/*
 * Starts an asynchronous load of the MainGame scene on the first frame; the isLoading flag keeps
 * Update from starting it again, and the coroutine just yields each frame until the load reports
 * done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LoadingManager : MonoBehaviour
{
    private float tempFillamount = 0f;
    private bool isLoading = false;
    // Update is called once per frame
    void Update()
    {
        tempFillamount += 0.004f;
        if (!isLoading)
        {
            isLoading = true;
            StartCoroutine(WaitForLoading());

        }

    }

    IEnumerator WaitForLoading()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("MainGame");

        while (!operation.isDone)
        {
            yield return null;
        }


    }
}
