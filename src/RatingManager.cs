/*
 * Decides at scene start whether to ask for a rating. Unless the player chose never, it stores a
 * first-run timestamp in PlayerPrefs. In the scene at build index 1, it shows PopUpManager's
 * rating popup once five minutes have passed, then resets the timestamp.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class RatingManager : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {

        if (PlayerPrefs.GetInt("NeverRate") == 0)
        {

            if (PlayerPrefs.GetInt("GettingFirstInstance") == 0)
            {
                PlayerPrefs.SetString("oldDateTime", System.DateTime.Now.ToString());
                PlayerPrefs.SetInt("GettingFirstInstance", 1);
                PlayerPrefs.Save();
            }

            // The stored timestamp is text and is parsed back here. For example, a stored 10:00
            // and a current 10:07 give 7 minutes, which passes the check.
            DateTime oldDate = Convert.ToDateTime(PlayerPrefs.GetString("oldDateTime"));
            DateTime newDate = System.DateTime.Now;
            TimeSpan difference = newDate - oldDate;
            if (SceneManager.GetActiveScene().buildIndex == 1 && difference.TotalMinutes >= 5)
            {
                GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().showRatingPopup();
                PlayerPrefs.SetString("oldDateTime", newDate.ToString());

            }
        }
    }

    void Update()
    {
    }
}
