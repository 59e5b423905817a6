/*
 * Holds the world point the pigeon flies toward, starting at 20% of screen width and 75% of
 * height, and moves it only when the first touch begins.
 */
using UnityEngine;

public class PigeonInputTouch : MonoBehaviour {

    public Vector3 dir;

	// Use this for initialization
	void Start () {
       Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.2f, Screen.height * 0.75f, 0));
       dir = new Vector3(pos.x, pos.y, -5); 
       
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                dir = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            }
        }
	}
}
