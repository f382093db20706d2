/*
 * Drives one persistent popup canvas that is reused for three kinds of message: a plain notice
 * with an OK button, a quit confirmation, and a rating request. Each display method shows only its
 * own buttons and hides the others, sets the texts where it needs to, and then activates the
 * canvas. The button handlers hide the canvas again. Awake keeps a single instance across scene
 * loads. RatingManager reaches it through a GameObject named PopupCanvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{
    public GameObject popUpCanvas;
    public Text popUpHeadingText;
    public Text popUpMessageText;
    public Image okButton;
    public Image appQuitYesButton;
    public Image appQuitNoButton;
    public Image rateYesButton;
    public Image rateLaterButton;
    public Image rateNeverButton;

    static PopUpManager instance = null;

    /// <summary>
    /// A scene that loads again brings another copy of this object. DestroyImmediate removes that
    /// copy so the first instance stays the only one.
    /// </summary>
    void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// The heading and message texts are left untouched here. Unless a caller sets them first, the
    /// text from the previous popup stays on screen.
    /// </summary>
    public void DisplayPopUp()
    {
        appQuitNoButton.gameObject.SetActive(false);
        appQuitYesButton.gameObject.SetActive(false);
        rateYesButton.gameObject.SetActive(false);
        rateLaterButton.gameObject.SetActive(false);
        rateNeverButton.gameObject.SetActive(false);
        okButton.gameObject.SetActive(true);
        popUpCanvas.gameObject.SetActive(true);
    }

    public void OKPressed()
    {
        popUpCanvas.gameObject.SetActive(false);
    }

    public void displayApplicationQuitPopup()
    {
        appQuitNoButton.gameObject.SetActive(true);
        appQuitYesButton.gameObject.SetActive(true);
        okButton.gameObject.SetActive(false);
        rateYesButton.gameObject.SetActive(false);
        rateLaterButton.gameObject.SetActive(false);
        rateNeverButton.gameObject.SetActive(false);
        popUpHeadingText.text = "Alert";
        popUpMessageText.text = "Are you sure you want to quit this game?";
        popUpCanvas.gameObject.SetActive(true);
    }

    public void quitGame()
    {
        Application.Quit();
    }

    public void showRatingPopup()
    {
        rateYesButton.gameObject.SetActive(true);
        rateLaterButton.gameObject.SetActive(true);
        rateNeverButton.gameObject.SetActive(true);
        appQuitNoButton.gameObject.SetActive(false);
        appQuitYesButton.gameObject.SetActive(false);
        okButton.gameObject.SetActive(false);
        popUpHeadingText.text = "RATE THIS GAME";
        popUpMessageText.text = "How do you like this game? Help others by rating it on the AppStore";
        popUpCanvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// This only closes the popup and records nothing. As a result, RatingManager can show the
    /// popup again after its next five-minute interval.
    /// </summary>
    public void RatingYesPressed()
    {
        popUpCanvas.gameObject.SetActive(false);
    }

    public void RatingNeverPressed()
    {
        // RatingManager.Start reads NeverRate. When it is 1, every later rating check is skipped.
        PlayerPrefs.SetInt("NeverRate", 1);
        PlayerPrefs.Save();
        popUpCanvas.gameObject.SetActive(false);
    }
}
