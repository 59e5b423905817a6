/*
 * Moves the player pigeon toward the point held in PigeonInputTouch.dir and turns it to face left
 * or right. On contact, enemies destroy it and release a cage, targets throw feathers, and
 * collectables raise the count that getScore returns.
 */
using UnityEngine;

public class Pigeon : MonoBehaviour {

    public float maxSpeed;
    public int featherCount;

    private AudioSource[] audioSources;
    private PigeonInputTouch input;
    private float xScale, yScale;
    private int totalCollected = 0;

	// Use this for initialization
	void Start () {

        input = GetComponent<PigeonInputTouch>();
        audioSources = GetComponents<AudioSource>();
        xScale = transform.localScale.x;
        yScale = transform.localScale.y;
        rigidbody2D.velocity = new Vector2(0, 0);
	}
	
	// Update is called once per frame
	void Update () {

        // Flipping the sign of the x scale mirrors the sprite to face the target point.
        if (input.dir.x >= transform.position.x)
            transform.localScale = new Vector2(xScale, yScale);
        else
            transform.localScale = new Vector2(-xScale, yScale);

        // maxSpeed is the fraction of the remaining gap closed each frame, clamped to 1; with 0.1,
        // a 10-unit gap shrinks to 9 after one frame. Assigning a Vector2 sets z to 0.
        transform.position = Vector2.Lerp(transform.position, input.dir, maxSpeed);
	}

    void OnCollisionEnter2D(Collision2D hitWith)
    {
        if (hitWith.gameObject.tag == "Enemy")
        {
            Destroy(this.gameObject);
            // Destroy takes effect at the end of the frame, so the position is still readable here.
            GameObject cage = Instantiate(Resources.Load("Cage"), transform.position + Vector3.up, Quaternion.identity) as GameObject;
            cage.rigidbody2D.AddForce(Vector3.up * 100);
        }

        else if (hitWith.gameObject.tag == "Target")
        {
            for (int i = 0; i < featherCount; i++)
            {
                GameObject feather = Instantiate(Resources.Load("FeatherOld"), transform.position, Quaternion.identity) as GameObject;
                // Integer Range excludes the upper bound, giving a horizontal impulse of -30 to 29
                // and a vertical one of 10 to 34.
                feather.rigidbody2D.AddForce(Vector3.right * Random.Range(-30, 30));
                feather.rigidbody2D.AddForce(Vector3.up * Random.Range(10, 35));
            }
        }
    }

    void OnTriggerEnter2D(Collider2D trigger)
    {
        if (trigger.tag == "Collectable")
        {
            Destroy(trigger.gameObject);
            // Index 1 needs at least two AudioSource components on this object.
            audioSources[1].Play();
            totalCollected++;
        }
    }

    public int getScore()
    {
        return totalCollected;
    }
}
