/*
 * Scrolls a cloud strip left at 0.3 world units per second. When its right-edge marker passes the
 * screen's left edge, it mirrors its x so the strip reappears on the right. A second instance
 * starts one screen further right, so two strips alternate.
 */
using UnityEngine;

public class Clouds : MonoBehaviour {

    public int instanceNo = 1;

    private Transform endCheck;
    private Vector2 scrnEndPos, scrnStartPos;

	// Use this for initialization
	void Start () {

        scrnStartPos = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height / 2));
        scrnEndPos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height / 2));

        endCheck = transform.FindChild("endCheck");
        endCheck.position = new Vector3(scrnEndPos.x, scrnEndPos.y, 0);

        // If the right screen edge is at x = 5, this instance starts at x = 10.
        if (instanceNo == 2)
            transform.position = new Vector3(scrnEndPos.x * 2, transform.position.y, transform.position.z);

	}
	
	// Update is called once per frame
	void Update () {

        transform.position += new Vector3(-0.3f, 0, 0) * Time.deltaTime;

        if (endCheck.position.x <= scrnStartPos.x)
            transform.position = new Vector3(-transform.position.x, transform.position.y, transform.position.z);
	}
}
