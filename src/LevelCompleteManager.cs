/*
 * Runs the level-complete screen. On arrival it restores music volume, shows the saved run score
 * and unlocks the next level. It may also show one-time bike messages or the end-of-game message,
 * and it then offers Next, Replay and Main Menu. Progress lives in PlayerPrefs: "LevelSelected"
 * names the level just played, and the "LevelNLocked" and "BikeMessageN" flags record what is open
 * and what has been announced.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompleteManager : MonoBehaviour
{
    public Text yourScore;
    public GameObject[] congratulations;
    public int count;
    public Button NextButton;

    void Start()
    {

        FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume = 1;

        yourScore.text = "Current Score \n" + PlayerPrefs.GetInt("currentScore");

        // Example: after level 5, LevelSelected is 5, so "Level6Locked" is set to 0.
        PlayerPrefs.SetInt("Level" + (PlayerPrefs.GetInt("LevelSelected") + 1) + "Locked", 0);
        PlayerPrefs.Save();

        // Each message flag is set to 1 when its message shows, so it appears only once.
        if (PlayerPrefs.GetInt("BikeMessage1") == 0)
        {
            // Level 6 open while level 7 is still locked is the state in which the bike picker has
            // just opened bike 2.
            if (PlayerPrefs.GetInt("Level6Locked") == 0 && PlayerPrefs.GetInt("Level7Locked") ==1)
            {
                
                    Debug.Log("Congratulations you have unlocked new bike");
                    congratulations[0].gameObject.SetActive(true);
                    StartCoroutine(messageDelete1());
                    PlayerPrefs.SetInt("BikeMessage1", 1);
                    PlayerPrefs.Save();
                
            }
        }

        if (PlayerPrefs.GetInt("BikeMessage2") == 0)
        {
            // The same rule applies to level 11, level 12 and bike 3.
            if (PlayerPrefs.GetInt("Level11Locked") == 0 && PlayerPrefs.GetInt("Level12Locked") == 1)
            {
                
                    Debug.Log("Congratulations you have unlocked new bike");
                    congratulations[1].gameObject.SetActive(true);
                    StartCoroutine(messageDelete2());
                    PlayerPrefs.SetInt("BikeMessage2", 1);
                    PlayerPrefs.Save();
                
            }
        }

        // Level 15 is the last one, so it has no Next.
        if (PlayerPrefs.GetInt("LevelSelected") == 15)
        {
            
                Debug.Log("Congratulations you have completed the game");
                congratulations[2].gameObject.SetActive(true);
                NextButton.interactable = false;
                StartCoroutine(messageDelete3());
            
        }


        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();




    }

    public void MainMenu()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();

        SceneManager.LoadScene("MainMenu");
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
    }

    public void NextLevel()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().primarySound();
        // Example: LevelSelected 3 becomes 4; the Loading scene then opens the game scene, which
        // uses this key.
        PlayerPrefs.SetInt("LevelSelected", PlayerPrefs.GetInt("LevelSelected") + 1);
        PlayerPrefs.Save();
        SceneManager.LoadScene("Loading");


    }

    public void Replay()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().primarySound();
        // This replays the same level, since LevelSelected is left unchanged.
        SceneManager.LoadScene("The Game");
    }

    IEnumerator messageDelete1()
    {
        
        yield return new WaitForSeconds(5f);

        Destroy(congratulations[0]);
    }
    IEnumerator messageDelete2()
    {
        yield return new WaitForSeconds(5f);

        Destroy(congratulations[1]);
    }
    /// <summary>
    /// The end-of-game message stays twice as long as the bike messages: 10 seconds against 5.
    /// </summary>
    IEnumerator messageDelete3()
    {
        yield return new WaitForSeconds(10f);

        Destroy(congratulations[2]);
    }

}
