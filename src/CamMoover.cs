using UnityEngine;

public class CamMoover : MonoBehaviour {

    private Collider2D col;
    public float multiplier = 2f;

    // Use this for initialization
    void Start () {
        col = GetComponent<Collider2D>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void FixedUpdate()
    {
        // Shifts the collider along horizontal input; full input with multiplier 2 moves it 2
        // units.
        col.offset = new Vector2(Input.GetAxis("Horizontal") * multiplier, 0);
    }
}
