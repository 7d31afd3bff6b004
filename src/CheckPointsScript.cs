/*
 * Trigger checkpoint. When the player passes, it adds a point to the game manager's score,
 * refreshes the score label and removes itself. The one named "FinalCheckPoint" adds two more and
 * writes the run's score plus the manager's OverAll into "highscore".
 */
using UnityEngine;

public class CheckPointsScript : MonoBehaviour {

    GameObject TheGame;
    int overAll;
    public int Current;

    void Start () {
        TheGame = GameObject.Find("TheGameManager");
		
	}
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            TheGame.GetComponent<TheGameManager>().scorePoints++;
            TheGame.GetComponent<TheGameManager>().scoreText.text = "Score: " + TheGame.GetComponent<TheGameManager>().scorePoints.ToString();

            // Destroy takes effect after this frame, so the rest of this method still runs.
            Destroy(this.gameObject);

            
        }
        overAll = TheGame.GetComponent<TheGameManager>().OverAll;
        Current = TheGame.GetComponent<TheGameManager>().scorePoints;

        if(this.gameObject.name == "FinalCheckPoint" && other.tag == "Player")
        {
            TheGame.GetComponent<TheGameManager>().scorePoints = TheGame.GetComponent<TheGameManager>().scorePoints + 2;
            TheGame.GetComponent<TheGameManager>().scoreText.text = "Score: " + TheGame.GetComponent<TheGameManager>().scorePoints.ToString();

            Current = TheGame.GetComponent<TheGameManager>().scorePoints;

            // Example: OverAll 40 and a score of 4 on arrival, which becomes 5 and then 7, so
            // highscore is saved as 47.
            overAll = overAll + Current;
            PlayerPrefs.SetInt("highscore", overAll);
            PlayerPrefs.Save();

            Destroy(this.gameObject);
        }
        // This also runs for non-player colliders, saving the score read from the manager.
        PlayerPrefs.SetInt("currentScore", Current);
        PlayerPrefs.Save();

    }
	
}
