/*
 * Scrolls a fence segment left while the pigeon exists, carrying a randomly chosen policeman and,
 * once per pass, a burst of falling collectables. Start pins the endCheck child to the screen's
 * right edge. Update mirrors the segment's x when that marker crosses the left edge, and each wrap
 * swaps the policeman and clears this segment's collectables. Collectables spawn once the segment
 * is centered near x = 0, guarded by collectablesPresent.
 */
using UnityEngine;

public class Fence : MonoBehaviour {

    public int instanceNo = 1;
    public GameObject [] policeMen;
    public GameObject pigeon;

    private Transform endCheck;
    private Vector2 scrnEndPos, scrnStartPos;
    private GameObject police;
    private bool collectablesPresent = false;

	// Use this for initialization
	void Start () {

        // A screen y of 5 pixels puts the edge markers just above the bottom of the screen.
        scrnStartPos = Camera.main.ScreenToWorldPoint(new Vector2(0, 5));
        scrnEndPos = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 5));

        endCheck = transform.FindChild("endCheck");
        endCheck.position = new Vector3(scrnEndPos.x, scrnEndPos.y, 0);

        if (instanceNo == 2)
            transform.position = new Vector3(scrnEndPos.x * 2, transform.position.y, transform.position.z);

        replacePoliceMan();
	
	}
	
	// Update is called once per frame
	void Update () {

        // The pigeon reference tests false once that object is destroyed, which halts scrolling.
        if (pigeon)
            transform.position += new Vector3(-1.2f, 0, 0) * Time.deltaTime;

        if (endCheck.position.x <= scrnStartPos.x)
        {
            transform.position = new Vector3(-transform.position.x, transform.position.y, transform.position.z);
            replacePoliceMan();
            clearCollectables();
            collectablesPresent = false;
        }
        else
        {
            // Rounding means any x in [-0.5, 0.5) triggers the spawn; the flag keeps it to one
            // spawn per pass.
            if (Mathf.RoundToInt(transform.position.x) == 0 && (!collectablesPresent))
                generateCollectables();
        }
	}

    private void replacePoliceMan()
    { 
        if (policeMen.Length == 0)
            return;

        int index = Random.Range(0, policeMen.Length);

        if (police)
            Destroy(police.gameObject);

        police = Instantiate(policeMen[index]) as GameObject;
        police.transform.position = new Vector3(endCheck.position.x - 0.4f, endCheck.position.y, police.transform.position.z);
        police.transform.parent = transform;
    }

    private void generateCollectables()
    {
        collectablesPresent = true;


        // Integer Range excludes the upper bound, so 3 to 7 collectables are made.
        int randNum = Random.Range(3, 8);
        for (int i = 0; i < randNum; i++)
        {
            GameObject collectable = Instantiate(Resources.Load("Collectable")) as GameObject;
            collectable.transform.parent = transform;
            collectable.rigidbody2D.gravityScale = Random.Range(0.001f, 0.1f);
            collectable.transform.position = new Vector3(Random.Range(-endCheck.position.x, endCheck.position.x), Random.Range(0.0f, -endCheck.position.y), collectable.transform.position.z);
        }
    }

    private void clearCollectables()
    {
        GameObject [] collectables = GameObject.FindGameObjectsWithTag("Collectable");

        if (collectables.Length > 0)
        {
            foreach (GameObject item in collectables)
            {
                // Only collectables parented to an object named after this segment, such as
                // Fence2, are removed.
                if(item.transform.parent.name == "Fence" + instanceNo.ToString())
                    Destroy(item);
            }
        }
    }    
}
