/*
 * Places and sizes three edge colliders, left, right and top, around the visible screen at start.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {

    private Transform leftBound, rightBound, topBound;
    private Vector2 horizontal, vertical, scrnEndPos, scrnStartPos, scrnTopPos;

	// Use this for initialization
	void Start () {

        scrnStartPos = Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height / 2));
        scrnEndPos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height / 2));
        scrnTopPos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height));

        leftBound = transform.FindChild("leftBound");
        rightBound = transform.FindChild("rightBound");
        topBound = transform.FindChild("topBound");

        // These points lie a few pixels past the screen's center lines. With the camera centered
        // on the world origin, doubling them gives a thin box spanning the screen's full height or
        // width.
        horizontal = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height / 2 + 5));
        vertical = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2 + 5, Screen.height));

        leftBound.GetComponent<BoxCollider2D>().size = vertical * 2;
        rightBound.GetComponent<BoxCollider2D>().size = vertical * 2;
        topBound.GetComponent<BoxCollider2D>().size = horizontal * 2;

        // Each bound sits at the midpoint of its screen edge, at z = 0.
        leftBound.position = new Vector3(scrnStartPos.x, scrnStartPos.y, 0);
        rightBound.position = new Vector3(scrnEndPos.x, scrnEndPos.y, 0);
        topBound.position = new Vector3(scrnTopPos.x, scrnTopPos.y, 0);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
