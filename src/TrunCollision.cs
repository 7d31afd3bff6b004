/*
 * Shows an "ALERT" popup when an object named rigid_bike_fullSusp collides with this object.
 */
using UnityEngine;

public class TrunCollision : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnCollisionEnter(Collision collision)
    {
		// The match is on the exact name of the colliding GameObject; any other object hitting
		// this one shows nothing.
		if(collision.gameObject.name == "rigid_bike_fullSusp")
		{
            FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().DisplayPopUp();
            FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpHeadingText.text = "ALERT";
            FindObjectOfType<PopUpManager>().GetComponent<PopUpManager>().popUpMessageText.text = "You are trying to leave your premises";
        }

	}
}
