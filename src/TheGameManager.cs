/*
 * Runs one level of the game scene. Start reads saved choices from PlayerPrefs (player index, bike
 * choice, selected level and its time limit), shows the task popup, tints the bike material,
 * enables the chosen cyclist and its stunt button, enables the level and moves that cyclist to the
 * level's spawn point. Each frame, Update points the arrow at the first checkpoint left in the
 * level's container and counts the timer down. An empty container stops the timer and ends in the
 * LevelComplete scene, while a timer that reaches zero loads LevelFailed. The public handlers
 * pause, resume, replay or return to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class TheGameManager : MonoBehaviour
{

    /// <summary>
    /// Set from the saved "highscore" value in Start; this class only loads it.
    /// </summary>
    public int OverAll;


	public Text scoreText;
	public int scorePoints;




	public GameObject checkPointArrow;
	/// <summary>
	/// One container per level, indexed by LevelSelected - 1. Its children are the checkpoints
	/// still to clear, and the level is done once it has none.
	/// </summary>
	public GameObject[] checkPointContainer;
	/// <summary>
	/// True while the timer counts down. It is cleared when no checkpoints remain, so the clock
	/// freezes at its remaining value.
	/// </summary>
	bool stopWatch;


	public GameObject timeBox;

    // timer
    float time;
    public Text TimeText;

    /// <summary>
    /// Level roots indexed by LevelSelected - 1. ActivatePlayers searches the direct children of
    /// the selected root for a SpawnPoint.
    /// </summary>
    public GameObject[] levelContainer;
	/// <summary>
	/// Indexed by the saved player choice 0 to 3 and paired by index with stuntButton.
	/// </summary>
	public GameObject[] cyclist;
	/// <summary>
	/// Starting heading in degrees around Y for each level, indexed by LevelSelected - 1.
	/// </summary>
	public float[] yAngle;
    public GameObject pausePanel;

    public Material bikeColor;



    public GameObject winCamera;


    public GameObject Rider;

    public GameObject[] players;

    int Player;

    public GameObject[] stuntButton;

    public GameObject[] levelComplete_PS;


    // Use this for initialization
    void Start () {



        // ChangePlayer and ActivatePlayers both read this field, so it must be loaded before they
        // run.
        Player = PlayerPrefs.GetInt("players");


        
        FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().DisplayPopUp();
        FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpHeadingText.text = "Task To Do";
        FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpMessageText.text = "Clear all the checkpoints";

        FindObjectOfType<MusicManager>().GetComponent<AudioSource>().volume = 0.1f;

        ChangeColor();
        ChangePlayer();

        OverAll = PlayerPrefs.GetInt("highscore");


        // Pause sets this to 0, and Replay and MainMenu load scenes without restoring it, so each
        // start of the level puts it back to 1.
        Time.timeScale = 1;

		scorePoints = 0; 
		stopWatch = true;

        // The time limit in seconds comes from a key built from the level number, so level 3 reads
        // "level3Time". A missing key gives 0, and the level fails on the first frame.
        time = PlayerPrefs.GetFloat("level" + PlayerPrefs.GetInt("LevelSelected") + "Time");
        // LevelSelected is 1-based, so level 1 enables child 0 of the LEVELS object.
        GameObject.Find("LEVELS").transform.GetChild(PlayerPrefs.GetInt("LevelSelected") - 1).gameObject.SetActive(true);

        // Level sepcefic
        ActivatePlayers();




    }

    // Update is called once per frame
    void Update () {

        // The checkpoint check runs first, so a level cleared this frame stops the clock before
        // the next decrement.
        TheCheckPoints();
		StopWatch();

    }

	void StopWatch()
	{
		if(stopWatch)
		{
			// Scaled time, so while paused (timeScale 0) nothing is subtracted.
			time -= Time.deltaTime;
			// For example, time 125.7 gives minutes "02" and seconds "05".
			string minutes = Mathf.Floor(time / 60).ToString("00");
			string seconds = Mathf.Floor(time % 60).ToString("00");
			TimeText.text = "Time: " + minutes + ":" + seconds;
			
		}
		// This check runs even after the stopwatch stops. It clamps the remaining time to 0 and
		// shows it in seconds with one decimal before the failure scene loads.
		if(time <= 0)
		{
			time = 0;
			TimeText.text = "Time: " + time.ToString("F1") + " sec";
			Debug.Log("Level Fail");
			StartCoroutine(LevelFail());
		}
	}



	/// <summary>
	/// Waits five scaled seconds, which leaves time for LastCheckPoint's one-second step to run
	/// before the completion scene replaces everything.
	/// </summary>
	IEnumerator LevelComplete()
	{
		yield return new WaitForSeconds(5f);

		SceneManager.LoadScene("LevelComplete");
	}

	IEnumerator LevelFail()
	{
		yield return new WaitForSeconds(0.2f);

		SceneManager.LoadScene("LevelFailed");
	}
	/// <summary>
	/// After one second, makes every cyclist kinematic so physics no longer moves it and enables
	/// the levelComplete_PS objects. It then zeroes each cyclist's Z rotation while keeping X and
	/// Y, which stands the cyclist upright.
	/// </summary>
	IEnumerator LastCheckPoint()
	{
		yield return new WaitForSeconds(1f);

		for(int i = 0; i < cyclist.Length; i++)
		{
			cyclist[i].GetComponent<Rigidbody>().isKinematic = true;
		}
		for(int i = 0; i < levelComplete_PS.Length; i++)
		{
			levelComplete_PS[i].SetActive(true);
		}

		for(int i = 0; i < cyclist.Length; i++)
		{
			cyclist[i].transform.rotation = Quaternion.Euler(cyclist[i].transform.rotation.eulerAngles.x, cyclist[i].transform.rotation.eulerAngles.y, 0);			
		}
	}

	void TheCheckPoints()
	{
		if(checkPointContainer[PlayerPrefs.GetInt("LevelSelected") - 1].transform.childCount > 0)
		{
			// The arrow targets child 0, the first checkpoint still in the container.
			checkPointArrow.GetComponent<LookAtTargetController>().Target = checkPointContainer[PlayerPrefs.GetInt("LevelSelected") - 1].transform.GetChild(0);


		}

		if(checkPointContainer[PlayerPrefs.GetInt("LevelSelected") - 1].transform.childCount == 0)
		{
			Debug.Log("Level Complete");
			// Clearing the flag freezes the countdown, so the failure branch can only fire if time
			// had already reached 0.
			stopWatch = false;
			StartCoroutine(LastCheckPoint());
			StartCoroutine(LevelComplete());
		}

	}
		

    public void MainMenu()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();

        SceneManager.LoadScene("MainMenu");
        // This call still runs after LoadScene within the same method.
        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();

    }

    public void Pause()
    {
        FindObjectOfType<MusicManager>().GetComponent<MusicManager>().pauseMusic();
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().primarySound();

        pausePanel.SetActive(true);

        // A time scale of 0 freezes the countdown, physics and the scaled waits in the coroutines
        // until Resume sets it back to 1.
        Time.timeScale = 0;

        FindObjectOfType<AdsInappManager>().GetComponent<AdsInappManager>().showInterstitialAd();

    }

    public void Resume()
    {
        FindObjectOfType<MusicManager>().GetComponent<MusicManager>().resumeMusic();
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().secondarySound();

        pausePanel.SetActive(false);

        Time.timeScale = 1;

        
    }


    public void Replay()
    {
        FindObjectOfType<SoundManager>().GetComponent<SoundManager>().primarySound();
        // Reloading runs Start again with the same saved choices, so the same level restarts with
        // the same player.
        SceneManager.LoadScene("The Game");
    }

    /// <summary>
    /// Changes the color on the material itself, so every renderer using it changes. A bikes value
    /// other than 0, 1 or 2 leaves the color as it was.
    /// </summary>
    public void ChangeColor ()
    {

        switch(PlayerPrefs.GetInt("bikes"))
        {

            case 0:

                bikeColor.color = Color.red;
                break;

            case 1 :
                bikeColor.color = Color.green;
                break;

            case 2 :

                bikeColor.color = Color.blue;
                break;

        }

    }

/// <summary>
/// Enables only the cyclist and stunt button at the saved index; any other value enables neither.
/// Cases up to 3 need at least four entries in both arrays.
/// </summary>
public void ChangePlayer () 
    {
        switch(Player)
        {
                case 0:
                cyclist[0].SetActive(true);
                stuntButton[0].SetActive(true);

                break;

                case 1:
                cyclist[1].SetActive(true);
                stuntButton[1].SetActive(true);

                break;

                case 2:
                cyclist[2].SetActive(true);
                stuntButton[2].SetActive(true);

                break;

                case 3:
                cyclist[3].SetActive(true);
                stuntButton[3].SetActive(true);

                break;
        }
    }

    void ActivatePlayers()
	{
		// Only the direct children of the selected level's root are scanned. If several are named
		// SpawnPoint, the last one sets the final position.
		foreach(Transform child in levelContainer[PlayerPrefs.GetInt("LevelSelected") - 1].transform)
		{

			if(child.name == "SpawnPoint")
			{
				if(Player == 0)
				{
					cyclist[0].transform.position = new Vector3 (child.position.x, child.position.y, child.position.z);
					cyclist[0].transform.rotation = Quaternion.Euler(0, yAngle[PlayerPrefs.GetInt("LevelSelected") - 1], 0);


					// Makes the camera follow the cyclist that was just placed.
					GameObject.Find("Main Camera").GetComponent<PlayerFollow>().target = cyclist[0].transform;

				}
				if(Player == 1)
				{
					cyclist[1].transform.position = new Vector3 (child.position.x, child.position.y, child.position.z);
					cyclist[1].transform.rotation = Quaternion.Euler(0, yAngle[PlayerPrefs.GetInt("LevelSelected") - 1], 0);


					GameObject.Find("Main Camera").GetComponent<PlayerFollow>().target = cyclist[1].transform;

				}
				if(Player == 2)
				{
					cyclist[2].transform.position = new Vector3 (child.position.x, child.position.y, child.position.z);
					cyclist[2].transform.rotation = Quaternion.Euler(0, yAngle[PlayerPrefs.GetInt("LevelSelected") - 1], 0);

					GameObject.Find("Main Camera").GetComponent<PlayerFollow>().target = cyclist[2].transform;

				}
				if(Player == 3)
				{
					cyclist[3].transform.position = new Vector3 (child.position.x, child.position.y, child.position.z);
					cyclist[3].transform.rotation = Quaternion.Euler(0, yAngle[PlayerPrefs.GetInt("LevelSelected") - 1], 0);


					GameObject.Find("Main Camera").GetComponent<PlayerFollow>().target = cyclist[3].transform;

				}


			}



				
		}
	}


}
