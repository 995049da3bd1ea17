using UnityEngine;

public class FireBallManager : MonoBehaviour {

	public float speed;
	public GameObject burning;

	// Use this for initialization
	void Start () {
		//check which axe
		if (!transform.parent.GetComponent<SpriteRenderer> ().flipX) {
			speed = -speed;
		}


		transform.SetParent (null);
		// Force is applied once, so the ball keeps only this initial push.
		GetComponent<Rigidbody2D> ().AddForce(Vector2.left* speed);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// when it touch something
	void OnCollisionEnter2D(Collision2D collision){
		// Return early so a player hit never touches the goomba or destroy logic below.
		if (collision.transform.CompareTag ("Player")) {
			// Player is Dead
			collision.gameObject.GetComponentInChildren<Death>().DeathOfPlayer();
			return;
		}
		//goomba
		if (collision.gameObject.GetComponent<GoombaBehavior>()) {

			// True only if the goomba died, so against a fire-resistant goomba the ball survives.
			if (collision.gameObject.GetComponent<GoombaBehavior> ().GoombaDieFire ()) {
				// goomba is effectivly killed
				GameObject burn = Instantiate (burning, transform.position, transform.rotation);
				burn.transform.SetParent (null);
				Destroy (gameObject);
			}
			// if false do nothing the fireball has touch a goomba fire resistance one
		} else {
			Destroy (gameObject);
		}




	}



}
