using UnityEngine;

public class PigeonInputMouse : MonoBehaviour {

    public Vector3 dir;

	// Use this for initialization
	void Start () {
       // Initial target is 20% across and 75% up the screen, used before any input.
       Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.2f, Screen.height * 0.75f, 0));
       dir = new Vector3(pos.x, pos.y, -5); 
	}
	
	// Update is called once per frame
	void Update () {

        // While the button is held, the target follows the mouse every frame.
        if (Input.GetMouseButton(0))
        {
            dir = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
	}
}
