/*
 * Holds the loading screen for five seconds, then opens the game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
        StartCoroutine(ToGame());
	}
	
    IEnumerator ToGame()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("The Game");
    }
}
