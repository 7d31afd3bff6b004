/*
 * Drives the bike picker. One object from bikes is shown at a time, and count is both that
 * object's index and, plus one, the number in its "BikeNLocked" key. Start turns level unlocks
 * into bike unlocks, and Update redraws the lock icon, select button and arrows from count every
 * frame. The arrow handlers move count, and SelectBike stores it for the player-selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BikeSelectManager : MonoBehaviour
{

    public GameObject[] bikes;
    public int count;
    public Button Next;
    public Button Previous;
    public Button selectBike;
    public Image bikeLock;
    /// <summary>
    /// Highest valid index, not a count: with 2 the picker steps over indices 0, 1 and 2.
    /// </summary>
    private int totalBikes = 2;

    void Start()
    {
        // Bike 2 opens once level 6 is unlocked and bike 3 once level 11 is; these only clear lock
        // flags and never set them.
        if(PlayerPrefs.GetInt("Level6Locked") == 0)
        {
            PlayerPrefs.SetInt("Bike2Locked", 0);
        }
        if(PlayerPrefs.GetInt("Level11Locked") == 0)
        {
            PlayerPrefs.SetInt("Bike3Locked", 0);
        }
    }

    void Update()
    {
        // Example: count 1 reads "Bike2Locked". Only 0 and 1 are handled, so any other stored
        // value leaves the icon and button as they were.
        if(PlayerPrefs.GetInt("Bike" + (count + 1) + "Locked") == 0)
        {
            bikeLock.gameObject.SetActive(false);
            selectBike.interactable = true;
        }

        if (PlayerPrefs.GetInt("Bike" + (count + 1) + "Locked") == 1)
        {
            bikeLock.gameObject.SetActive(true);
            selectBike.interactable = false;
        }

        if (count == 0)
        {
            Next.interactable = true;
            Previous.interactable = false;
        }
        if (count > 0)
        {
            Previous.interactable = true;
        }

        // This runs after the count == 0 block, so Next is decided here in every case.
        if (count == totalBikes)
        {
            Next.interactable = false;
        }
        else
        {
            Next.interactable = true;
        }

    }
    public void MainMenu()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();

        SceneManager.LoadScene("MainMenu");
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
    }

    public void NextBike()
    {
        foreach (GameObject bike in bikes)
        {
            bike.SetActive(false);

        }
        count++;
        bikes[count].SetActive(true);
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();
    }

    public void PreviousBike()
    {
        foreach (GameObject bike in bikes)
        {
            bike.SetActive(false);

        }
        count--;
        bikes[count].SetActive(true);
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();
    }

    public void SelectBike()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().primarySound();
        // The index is stored, not the bike number: the third bike saves 2.
        PlayerPrefs.SetInt("bikes", count);
        PlayerPrefs.Save();
        SceneManager.LoadScene("PlayerSelection");
    }
}
