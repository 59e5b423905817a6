/*
 * Shows the stored last and high scores on the "lastScore" and "highScore" child text meshes once
 * at start, reading 0 for either score when it is unset.
 */
using UnityEngine;

public class Stats : MonoBehaviour {

	void Start () {
		//set scores using PlayerPrefs
		transform.FindChild("lastScore").GetComponent<TextMesh>().text = "Last Score :  " + PlayerPrefs.GetInt("lastScore", 0).ToString();
		transform.FindChild("highScore").GetComponent<TextMesh>().text = "High Score :  " + PlayerPrefs.GetInt("highScore", 0).ToString();
	}
	
	void Update () {

	
	}
}
