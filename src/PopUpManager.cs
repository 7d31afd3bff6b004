/*
 * Shared pop-up dialog that survives scene loads, with three modes: a message with an OK button, a
 * quit confirmation with yes and no, and a rating prompt with yes, later and never. Each display
 * method hides the other modes' buttons before showing the canvas, so only one set is visible at a
 * time. Callers such as the level-select screen call DisplayPopUp and then write the heading and
 * message themselves, while the quit and rating modes set their own text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{
    private static PopUpManager instance = null;

    public GameObject popUpCanvas;
    public Text popUpHeadingText;
    public Text popUpMessageText;
    public Image okButton;

    public Image appQuitYesButton;
    public Image appQuitNoButton;

    public Image rateYesButton;
    public Image rateLaterButton;
    public Image rateNeverButton;

    void Awake()
    {
        // Same keep-first rule as the global settings object: a later copy is destroyed at once.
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
        DontDestroyOnLoad(this.gameObject);
    }


    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// This sets no text; the caller writes popUpHeadingText and popUpMessageText, before or after
    /// this call, within the same frame.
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

    public void RatingYesPressed()
    {
        // The dialog is hidden after the ad manager is asked to open the rating page.
        FindObjectOfType<AdsInappManager>().showRateUs();

        popUpCanvas.gameObject.SetActive(false);

    }

    public void RatingNeverPressed()
    {
        // The rating manager reads this flag at scene start and stops prompting once it is 1.
        PlayerPrefs.SetInt("NeverRate", 1);
        PlayerPrefs.Save();

        popUpCanvas.gameObject.SetActive(false);
    }
}
