/*
 * Runs the level-select screen. Level buttons sit on pages in levelPanel, each locks entry covers
 * one level, and levelCount is the index of the page shown. Start opens levels 6 and 11 from the
 * saved "highscore" alone, and Update redraws every lock icon and the page arrows each frame from
 * the saved flags. SelectLevel either stores the level and opens the game scene or explains the
 * lock through the persistent pop-up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectManager : MonoBehaviour
{

    public Image[] locks;
    public GameObject[] levelPanel;
    public Button Next;
    public Button Previous;
    public int levelCount;
    /// <summary>
    /// Highest page index, so there are three pages, 0 to 2.
    /// </summary>
    private int totalPanels = 2;

    void Start()
    {
        // These score gates open levels 6 and 11 whether or not the level before them was
        // completed; a highscore of exactly 50 already opens level 6.
        if (PlayerPrefs.GetInt("highscore") >= 50)
        {
            PlayerPrefs.SetInt("Level6Locked", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("highscore") >= 100)
        {
            PlayerPrefs.SetInt("Level11Locked", 0);
            PlayerPrefs.Save();
        }
    }

    void Update()
    {

        for (int i = 0; i < locks.Length; i++)
        {
            // locks[0] matches "Level1Locked", so locks must be ordered by level number.
            if (PlayerPrefs.GetInt("Level" + (i + 1) + "Locked") == 0)
            {
                locks[i].gameObject.SetActive(false);


            }

            else if (PlayerPrefs.GetInt("Level" + (i + 1) + "Locked") == 1)
            {
                locks[i].gameObject.SetActive(true);
            }
        }

        if (levelCount == 0)
        {
            Next.interactable = true;
            Previous.interactable = false;

        }
        if (levelCount > 0)
        {
            Previous.interactable = true;
        }

        // This is checked after the levelCount == 0 block, so it decides Next in every case.
        if (levelCount == totalPanels)
        {
            Next.interactable = false;
        }
        else
        {
            Next.interactable = true;
        }

    }



    public void NextPanel()
    {
        foreach (GameObject panel in levelPanel)
        {
            // Every page is hidden first so that only the newly indexed one stays visible.
            panel.SetActive(false);

        }
        levelCount++;
        levelPanel[levelCount].SetActive(true);
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();
    }
    public void PreviousPanel()
    {
        foreach (GameObject panel in levelPanel)
        {
            panel.SetActive(false);

        }
        levelCount--;
        levelPanel[levelCount].SetActive(true);
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();
    }



    public void MainMenu()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();

        SceneManager.LoadScene("MainMenu");
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
    }



    /// <summary>
    /// level is the 1-based number also used in the key; for example, 7 reads "Level7Locked".
    /// </summary>
    public void SelectLevel(int level)
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().primarySound();

        if (PlayerPrefs.GetInt("Level" + level + "Locked") == 0)
        {
            PlayerPrefs.SetInt("LevelSelected", level);
            PlayerPrefs.Save();

            SceneManager.LoadScene("The Game");
            FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
        }

        else if (PlayerPrefs.GetInt("Level" + level + "Locked") == 1)
        {
            // The generic text is written first; for levels 6 and 11 the blocks below overwrite it
            // with the score rule, so the later text is what shows.
            FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().DisplayPopUp();
            FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpHeadingText.text = "Hold On!!";
            FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpMessageText.text = "You need to complete the previous level to play this one";

            if (level == 6)
            {
                FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().DisplayPopUp();
                FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpHeadingText.text = "WARNING!!";
                FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpMessageText.text = "You need more than 50 points to unlock this level";

            }

            if (level == 11)
            {
                FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().DisplayPopUp();
                FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpHeadingText.text = "WARNING!!";
                FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpMessageText.text = "You need more than 100 points to unlock this level";

            }



        }








    }



}
