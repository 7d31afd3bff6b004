/*
 * Shows the rating prompt when the scene at build index 1 starts and at least five minutes have
 * passed since a saved timestamp, then restarts the timer. Choosing never in the pop-up stops the
 * prompt for good.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RatingManager : MonoBehaviour
{

    void Awake()
    {

    }

    void Start()
    {

        if (PlayerPrefs.GetInt("NeverRate") == 0)
        {
            if (PlayerPrefs.GetInt("GettingFirstInstance") == 0)
            {
                // On first launch the timer starts now, so the first prompt comes five minutes
                // later at the earliest.
                PlayerPrefs.SetString("oldDateTime", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                PlayerPrefs.SetInt("GettingFirstInstance", 1);
                PlayerPrefs.Save();
            }


            // The stored text is written and parsed in the invariant culture, so a change of the
            // device's locale still reads it.
            DateTime oldDate = Convert.ToDateTime(PlayerPrefs.GetString("oldDateTime"), CultureInfo.InvariantCulture);
            DateTime newDate = DateTime.Now;

            TimeSpan difference = newDate - oldDate;

            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                // Example: the scene opens seven minutes after the saved time, so the prompt shows
                // and the saved time moves to now.
                if (difference.TotalMinutes >= 5)
                {


                    GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().showRatingPopup();
                    PlayerPrefs.SetString("oldDateTime", newDate.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
    }

    void Update()
    {

    }
}
