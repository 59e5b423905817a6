using UnityEngine;

public class HowToPlay : MonoBehaviour {

    /// <summary>
    /// hitCount tallies hits on the hint; touchCount tallies every touch.
    /// </summary>
    private int hitCount, touchCount;
    private Vector2 scrnBounds;

	// Use this for initialization
	void Start () {

        Vector3 startorigin = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
        Vector3 endorigin = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));

        scrnBounds = new Vector2(endorigin.x, startorigin.y);
        ChangePos();
	}
	
	// Update is called once per frame
	void Update () {
        if (hitCount < 2)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    touchCount++;
                    Vector2 posvec = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    // A ray of no length at the touch reports the collider under it.
                    RaycastHit2D hit = Physics2D.Raycast(posvec, new Vector2(0f, 0f));
                    if (hit && hit.transform.tag == "Hint")
                    {
                        hitCount++;
                        ChangePos();
                    }
                }
            }
        }

        // Time.time runs from app start, so the hint goes at 60 seconds or after five touches,
        // whichever comes first.
        if (Time.time > 60.0f || touchCount >= 5)
            Destroy(this.gameObject);
	}

    /// <summary>
    /// After the first hit the hint moves to a lower area; after the second it is destroyed.
    /// </summary>
    private void ChangePos()
    {
        if (hitCount == 0)
        {
            this.transform.position = new Vector3(Random.Range(-scrnBounds.x / 4, 0), Random.Range(0.0f, scrnBounds.y / 2), -9);
        }
        else if (hitCount == 1)
        {
            this.transform.position = new Vector3(Random.Range(scrnBounds.x * 0.7f, 0), Random.Range(0.0f, -scrnBounds.y / 2), -9);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
	
}
