/*
 * Fades the object's color to fully transparent over two seconds, then destroys the object.
 */
using UnityEngine;

public class BlurAndDestroy : MonoBehaviour {
    
    private SpriteRenderer spriteRenderer;
    private Color start;
    private Color end;
    private float t = 0.0f;

	// Use this for initialization
	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        start = spriteRenderer.color;
        end = new Color(start.r, start.g, start.b, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
        
        // t / 2 reaches 1 after two seconds, and Lerp clamps there; at t = 1 the alpha is half the
        // starting alpha.
        t += Time.deltaTime;
        renderer.material.color = Color.Lerp(start, end, t / 2);
        if (renderer.material.color.a <= 0.0f)
            Destroy(gameObject);
	}
}
