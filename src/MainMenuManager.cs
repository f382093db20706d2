using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // "MusicManager" and "CrossPromotion" are found by name, so both must exist when the menu
        // starts.
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        // A level left from its pause panel still has timeScale at 0. It is reset here so fades
        // and timed coroutines run on the menu.
        Time.timeScale = 1.0f;

        /**
        * Show Cross Promotion Icon
        * */
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
    }

    // Update is called once per frame
    void Update()
    {
        EscapeButtonPressed();
    }
    // Play Button functionalities 

    public void PlayButtonPressed()
    {
        // Fades to "SelectLevel" over 2 seconds and hides the cross-promotion icon as the menu is
        // left.
        Initiate.Fade("SelectLevel", Color.black, 2.0f);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        /**
        * Hide Cross Promotion Icon
        * */
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
    }

    // Escape Button functionalities 

    private void EscapeButtonPressed()
    {
        // Escape shows a quit confirmation popup instead of quitting outright, and shows an
        // interstitial ad along with it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            /**
            * Exit Application
            * */
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();


            FindObjectOfType<AdsInAppManager>().ShowIntersitialAds();
        }
    }
    // Privacy Policy Button functionalities 

    public void PrivacyPolicyButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        FindObjectOfType<AdsInAppManager>().PrivacyPolicyButtonPressed();

    }
    // More Games Button functionalities 

    public void MoreGameButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        FindObjectOfType<AdsInAppManager>().showMoreApps();
    }

    // Rate Us Button functionalities 

    public void RateUsButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().ButtonSoundClip();
        FindObjectOfType<AdsInAppManager>().showRateUs();
    }
}
