using UnityEngine;

public class Killer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        // A player touching this dies and also gets the leg-break sound from its Foot child.
        if (collision.transform.CompareTag("Player"))
        {
            collision.gameObject.GetComponentInChildren<Death>().DeathOfPlayer();
            collision.gameObject.GetComponentInChildren<Foot>().playerSounds.PlayLegBreak();
        }
    }


}
