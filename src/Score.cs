/*
 * Shows the pigeon's collected count on a TextMesh. Once the pigeon is gone, it saves the last
 * value as lastScore and raises highScore if it was beaten.
 */
using UnityEngine;

public class Score : MonoBehaviour {

    public GameObject pigeon;

    private Pigeon pigeonScript;
    private TextMesh txt;
    private int score = 0;
    private float distance;
    

	// Use this for initialization
	void Start () {
        // Requires pigeon to be assigned and alive when Start runs.
        pigeonScript = pigeon.GetComponent<Pigeon>();
        txt = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {



        if (pigeon)
        {
            score = pigeonScript.getScore();
        }
        else
        {
            PlayerPrefs.SetInt("lastScore", score);

            if (score > PlayerPrefs.GetInt("highScore", 0))
                PlayerPrefs.SetInt("highScore", score);
        }

        txt.text = score.ToString();
	}
}
