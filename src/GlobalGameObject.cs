/*
 * Keeps one object alive across scenes and seeds every saved setting on first launch. Awake keeps
 * the first instance across scene loads and destroys any later copy. Start writes the starting
 * level times, lock flags and message flags once, guarded by the "settingsDone304" key. Other
 * managers read and change these keys afterwards, so the values here define the starting progress.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour
{


    private static GlobalGameObject instance = null;

    void Awake()
    {
        // A copy created when a scene loads again finds the first instance set and removes itself
        // at once, so its own Start never runs.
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
        // Only the key's presence is checked; the stored number is not read anywhere in this code.
        if (!PlayerPrefs.HasKey("settingsDone304"))
        {
            PlayerPrefs.SetInt("settingsDone304", 2000);

            PlayerPrefs.SetInt("highscore", 0);

            PlayerPrefs.SetFloat("level1Time", 150f);
            PlayerPrefs.SetFloat("level2Time", 170f);
            PlayerPrefs.SetFloat("level3Time", 200f);
            PlayerPrefs.SetFloat("level4Time", 220f);
            PlayerPrefs.SetFloat("level5Time", 250f);
            PlayerPrefs.SetFloat("level6Time", 300f);
            PlayerPrefs.SetFloat("level7Time", 330f);
            PlayerPrefs.SetFloat("level8Time", 370f);
            PlayerPrefs.SetFloat("level9Time", 400f);
            PlayerPrefs.SetFloat("level10Time", 430f);
            PlayerPrefs.SetFloat("level11Time", 450f);
            PlayerPrefs.SetFloat("level12Time", 470f);
            PlayerPrefs.SetFloat("level13Time", 500f);
            PlayerPrefs.SetFloat("level14Time", 530f);
            PlayerPrefs.SetFloat("level15Time", 550f);

            // Only level 1 starts open; 0 means unlocked and 1 locked, matching the checks in the
            // select screens.
            PlayerPrefs.SetInt("Level1Locked", 0);
            PlayerPrefs.SetInt("Level2Locked", 1);
            PlayerPrefs.SetInt("Level3Locked", 1);
            PlayerPrefs.SetInt("Level4Locked", 1);
            PlayerPrefs.SetInt("Level5Locked", 1);
            PlayerPrefs.SetInt("Level6Locked", 1);
            PlayerPrefs.SetInt("Level7Locked", 1);
            PlayerPrefs.SetInt("Level8Locked", 1);
            PlayerPrefs.SetInt("Level9Locked", 1);
            PlayerPrefs.SetInt("Level10Locked", 1);
            PlayerPrefs.SetInt("Level11Locked", 1);
            PlayerPrefs.SetInt("Level12Locked", 1);
            PlayerPrefs.SetInt("Level13Locked", 1);
            PlayerPrefs.SetInt("Level14Locked", 1);
            PlayerPrefs.SetInt("Level15Locked", 1);

            // Only bike 1 starts open; the bike picker opens bikes 2 and 3 from the level 6 and
            // level 11 flags.
            PlayerPrefs.SetInt("Bike1Locked", 0);
            PlayerPrefs.SetInt("Bike2Locked", 1);
            PlayerPrefs.SetInt("Bike3Locked", 1);


            // 0 means the bike-unlocked message has not been shown yet; the level-complete screen
            // sets each to 1.
            PlayerPrefs.SetInt("BikeMessage1", 0);
            PlayerPrefs.SetInt("BikeMessage2", 0);

            PlayerPrefs.SetInt("Player1Locked", 0);
            PlayerPrefs.SetInt("Player2Locked", 0);
            PlayerPrefs.SetInt("Player3Locked", 0);
            PlayerPrefs.SetInt("Player4Locked", 0);


            PlayerPrefs.Save();
        }



        DontDestroyOnLoad(this.gameObject);
    }




    void OnDestroy()
    {
        // Only the kept instance clears the field, so a destroyed copy cannot erase it.
        if (instance == this)
        {
            instance = null;

        }
    }


}
