using UnityEngine;

public class Pigeon : MonoBehaviour {

    public float maxSpeed;
    public int featherCount;

    private AudioSource[] audSs;
    private PigeonInputTouch input;
    private float xScale, yScale;
    private int totalCollected = 0;

	// Use this for initialization
	void Start () {

        input = GetComponent<PigeonInputTouch>();
        audSs = GetComponents<AudioSource>();
        xScale = transform.localScale.x;
        yScale = transform.localScale.y;
        rigidbody2D.velocity = new Vector2(0, 0);
	}
	
	// Update is called once per frame
	void Update () {

        // Flips the sprite horizontally to face the target point.
        if (input.dir.x >= transform.position.x)
            transform.localScale = new Vector2(xScale, yScale);
        else
            transform.localScale = new Vector2(-xScale, yScale);

        // maxSpeed is a per-frame lerp fraction, so 0.1 closes 10% of the gap each frame, and
        // speed depends on frame rate.
        transform.position = Vector2.Lerp(transform.position, input.dir, maxSpeed);
	}

    void OnCollisionEnter2D(Collision2D hitWith)
    {
        if (hitWith.gameObject.tag == "Enemy")
        {
            Transform tr = transform;
            Destroy(this.gameObject);
            // Destroy takes effect at the end of the frame, so tr.position is still readable here.
            GameObject abc = Instantiate(Resources.Load("Cage"), tr.position + Vector3.up, Quaternion.identity) as GameObject;
            abc.rigidbody2D.AddForce(Vector3.up * 100);
        }

        else if (hitWith.gameObject.tag == "Target")
        {
            Transform tr = transform;

            for (int i = 0; i < featherCount; i++)
            {
                tr.TransformPoint(0,0,0 );
                GameObject abc1 = Instantiate(Resources.Load("FeatherOld"), tr.position, Quaternion.identity) as GameObject;
                abc1.rigidbody2D.AddForce(Vector3.right * Random.Range(-30, 30));
                abc1.rigidbody2D.AddForce(Vector3.up * Random.Range(10, 35));
            }
        }
    }

    void OnTriggerEnter2D(Collider2D trigger)
    {
        if (trigger.tag == "Collectable")
        {
            Destroy(trigger.gameObject);
            // The pickup sound is the second AudioSource, so the object needs at least two.
            audSs[1].Play();
            totalCollected++;
        }
    }

    /// <summary>
    /// Count of collectables picked up, which is the score.
    /// </summary>
    public int getScore()
    {
        return totalCollected;
    }
}
