/*
 * Drives a target that changes heading on a frame-counted cycle, fires at pigeons it touches and
 * loads level 1 once the followed object is gone. A counter advanced each frame from a random
 * start sets a new velocity when it reaches each of seven values. Being level with the followed
 * object and far enough to its left jumps the counter to the rightward dash. A repeating timer
 * raises speed, and the alpha of the original colour changes when a pigeon touches it.
 */
using UnityEngine;

public class Target : MonoBehaviour {

	public float speed = 1.5f;
	public float maxSpeed = 3f;
	public GameObject follow;
	public int updateSpeedAfter = 20;
	public float updateSpeedBy = 0.2f;

	int dirCheck;
	Color origClr;
	float speedInc;
	bool found = false;

	// Use this for initialization
	void Start () {

		origClr = transform.renderer.material.color;
		transform.renderer.material.color = new Color(origClr.r, origClr.g, origClr.b, 0.3f);

		//initial velocity
		rigidbody2D.velocity = new Vector2(-1f, -1f) * speed;

		dirCheck = Random.Range(0, 1020);
		// The step is fixed from the starting speed: with the defaults, 1.5 × 0.2 = 0.3 per call.
		speedInc = speed * updateSpeedBy;

		InvokeRepeating("UpdateSpeed",updateSpeedAfter,updateSpeedAfter);
	}

	void Update () {
		

		dirCheck++;

		// The wrap comes after 1020, so case 1020 still runs before the counter restarts; the
		// integer Random.Range restarts it somewhere in 0 to 1019.
		if(dirCheck >= 1021)
		{
			dirCheck = Random.Range(0, 1020);
		}

		if(follow != null && !found)
		{
			if(Mathf.Round(follow.transform.position.y) == Mathf.Round(transform.position.y))
			{
				// The followed object must be to the right by at least 30% of the world x of the
				// screen's right edge.
				if(follow.transform.position.x - transform.position.x >= Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x * 0.3f)
				{
					dirCheck = 840;
					found = true;
				}
			}
		}

		switch(dirCheck)
		{
			//go to bottom-left
			case 180 : rigidbody2D.velocity = new Vector2(-1f, -1f) * speed;
					   found = false;
					   break;
			//go to middle-left
			case 360 : rigidbody2D.velocity = new Vector2(-1f, 0f) * speed * 3.3f;
					   found = false;
					   break;
			//go to top-left
			case 540 : rigidbody2D.velocity = new Vector2(-1f, 1f) * speed;
					   found = false;
					   break;
			//stop
			case 660 : rigidbody2D.velocity = new Vector2(0f, 0f);
					   found = false;
					   break;
			//go to bottom-right
			case 684: rigidbody2D.velocity = new Vector2(1f, -1f) * speed;
					  found = false;
					  break;
			//go to middle-right
			case 840 : rigidbody2D.velocity = new Vector2(1f, 0f) * speed * 3.3f;
					    // This case leaves found set, so the alignment check above stays off until
					    // another case clears it.
					    break;
			//go to top-right
			case 1020 : rigidbody2D.velocity = new Vector2(1f, 1f) * speed;
					   found = false;
					   break;
		}

		//if follow is not assigned
		if(follow == null)
		{
			rigidbody2D.velocity = new Vector2(0f, 0f);
		
			Invoke("ReturnToMenu", 3);
		}

	}

	void fire()
	{
		audio.Play();
		
		Instantiate(Resources.Load("BulletHole"), transform.position, Quaternion.identity);
	}

	void OnTriggerEnter2D(Collider2D trigger)
	{
		if(trigger.tag == "Pigeon")
		{
			transform.renderer.material.color = new Color(origClr.r, origClr.g, origClr.b, 0.85f);
			fire();
		}
	}

	void OnTriggerExit2D(Collider2D trigger)
	{
		if(trigger.tag == "Pigeon")
		{
			transform.renderer.material.color = new Color(origClr.r, origClr.g, origClr.b, 0.3f);
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.tag == "Pigeon")
		{
			fire();

			transform.renderer.material.color = new Color(origClr.r, origClr.g, origClr.b, 0.4f);
			
			Destroy(collision.gameObject);
		}
	}

	void ReturnToMenu()
	{
		Application.LoadLevel(1);
	}

	void UpdateSpeed()
	{
		// Speed is checked before the step is added, so it can end up above maxSpeed by up to one
		// step.
		if(speed <= maxSpeed)
		{
			speed += speedInc;
		}
	}


}
