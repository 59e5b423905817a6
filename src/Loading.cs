using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Time.time counts from app start, so this fires on any frame between 3 and 5 seconds.
        if (Time.time >= 3.0f && Time.time <= 5.0f)
            Application.LoadLevel(1);
	}
}
