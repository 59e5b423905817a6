/*
 * Starts play from the menu. Touching the PlayBtn collider hides the button and spawns a pigeon in
 * its place with its Pigeon control disabled. The pigeon glides off to the right, and level 2
 * loads once it passes the screen's right edge.
 */
using UnityEngine;

public class PlayBtn : MonoBehaviour {

    public GameObject pigeon;

    private Vector3 sceneEndP, pigeonDest;
    private GameObject flyingPigeon;
    private bool clicked = false;

	// Use this for initialization
	void Start () {

        sceneEndP = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // The destination is at twice the right edge's x, so the pigeon crosses the edge well
        // before reaching it.
        pigeonDest = new Vector3(sceneEndP.x * 2, sceneEndP.y * 0.5f, 0);
	}
	
	// Update is called once per frame
	void Update () {

        if (!clicked)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Vector2 posvec = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    // A ray of no length at the touch reports the collider under it.
                    RaycastHit2D hit = Physics2D.Raycast(posvec, new Vector2(0f, 0f));
                    if (hit)
                    {
                        if(hit.transform.tag == "PlayBtn")
                        {
                            clicked = true;
                            CreatePigeon();
                        }
                    }
                }
            }
        }

        if (flyingPigeon)
        {
            // Each frame closes 1% of the remaining distance.
            flyingPigeon.transform.position = Vector3.Lerp(flyingPigeon.transform.position, pigeonDest, 0.01f);

            if (flyingPigeon.transform.position.x > sceneEndP.x)
                Application.LoadLevel(2);
        }
	}

    private void CreatePigeon()
    {
        Vector3 buttonPos = this.transform.position;
        // Moves the button far off screen instead of destroying it, so this script keeps running.
        transform.position = new Vector3(-9999, 9999, 0);
        flyingPigeon = Instantiate(pigeon, buttonPos, Quaternion.identity) as GameObject;
        flyingPigeon.GetComponent<Pigeon>().enabled = false;
    }
}
