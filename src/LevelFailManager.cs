/*
 * Runs the level-failed screen. It restores music to full volume and shows an interstitial ad on
 * arrival, then offers the main menu, a replay of the same level, and the ad manager's more-apps
 * page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelFailManager : MonoBehaviour {


    // Use this for initialization
    void Start ()
    {
        FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume = 1;

        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();

    }
	
	public void MainMenu()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();

        SceneManager.LoadScene("MainMenu");
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();
    }

    public void Replay()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().primarySound();
        // LevelSelected is untouched, so the same level loads again.
        SceneManager.LoadScene("The Game");
       
    }

    public void MoreGames()
    {
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showMoreApps();
    }
}
