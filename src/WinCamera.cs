/*
 * Aims the camera at the target's starting position and then circles it around the world Y axis.
 */
using UnityEngine;

public class WinCamera : MonoBehaviour {

	private Vector3 point;
	private float camSpeed = 3.5f;

	public GameObject target;

	void Start () {

		point = target.transform.position;

		transform.LookAt(point);
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The speed is 20 degrees per second times camSpeed 3.5, which gives 70 degrees per second
		// or one full circle in about 5.1 seconds.
		transform.RotateAround (point, new Vector3 (0, 1, 0), 20 * Time.deltaTime * camSpeed);
	}
}
