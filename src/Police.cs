using UnityEngine;

public class Police : MonoBehaviour {

	bool jumped;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!jumped){

			if(transform.position.x >-1){
				if(transform.position.x <1){
					// Set before rolling, so crossing the window allows only one chance.
					jumped = true;

					int random = Random.Range(0,100);
					// Only 61 to 79 pass, 19 of the 100 possible rolls.
					if(random>60 && random<80){

						rigidbody2D.AddForce(new Vector2(0f,15f),ForceMode2D.Impulse);

					}

				}
			}
		}
	
	}
}
