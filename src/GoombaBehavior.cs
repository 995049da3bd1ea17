using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoombaBehavior: MonoBehaviour {
	public float speed = 1f;
	public GameObject deadGoomba;
	public GameObject tiedUpGoomba;
	public GameObject fireball;
	[SerializeField]
	private bool isAlive = true;
	private bool isOnCam;
	private SpriteRenderer sprRend;
	private bool isOnFire;
	private bool isFireResistant ;
	public bool isTied = false;
	public Sprite spriteDeadGoomba;
	public Sprite padSprite;
	public GameObject normalGoomba;


    void Start () {
        sprRend = GetComponent<SpriteRenderer>();
	}

    /// <summary>
    /// Nothing clears isOnCam, so once seen a goomba keeps walking even after leaving the view.
    /// </summary>
    void FixedUpdate()
    {
        // if is on cam => move

        if (isOnCam)
        {
            if (isAlive)
            {
                this.transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
        }

        // if is out of the screen
        if (this.gameObject.transform.position.y < -20)
        {
            Destroy(this.gameObject);
        }

        //if is on fire start fireball loop and don't relaunch it.
        if (isOnFire)
        {
            if (isAlive)
            {
                StartCoroutine(Throwfire());
                isOnFire = false;

                isFireResistant = true;
            }
        }

    }

    /// <summary>
    /// Restarts itself at the end, throwing one fireball every 3 seconds until the goomba is
    /// destroyed.
    /// </summary>
    IEnumerator Throwfire()
    {
        // wait 3 secondes
        yield return new WaitForSeconds(3.0f);
        Debug.Log("new fireball");
        //check which axe
        if (speed < 0)
        {
            Instantiate(fireball, transform.position - transform.InverseTransformDirection(transform.right), transform.rotation, transform);
        }
        else
        {
            Instantiate(fireball, transform.position + transform.InverseTransformDirection(transform.right), transform.rotation, transform);
        }
        StartCoroutine(Throwfire());
    }

	void OnBecameVisible(){
		isOnCam = true;
	}

	void OnCollisionEnter2D(Collision2D collision){
		// if a goomba touch a terrain or an another goomba change direction
		if (collision.gameObject.CompareTag ("Terrain") || collision.gameObject.CompareTag("Mob")) {
			// Flip and speed sign are always changed together so the sprite faces the way it
			// walks.
			sprRend.flipX = !sprRend.flipX;
			speed = -speed;
		}

		// if the player touch a Goomba => die
		if (collision.gameObject.CompareTag ("Player")) {
			if (isAlive) {
				collision.gameObject.GetComponentInChildren<Death> ().DeathOfPlayer ();
			}
		}
	}
		

	/// <summary>
	/// The corpse is spawned as a child to copy this pose, then detached so it outlives this
	/// object.
	/// </summary>
	public void GoombaDie(){
        // spawn a dead goomba a child to not invert the dead one,
        if (isAlive)
        {
            GameObject deadInstance = Instantiate(deadGoomba, transform);
            deadInstance.GetComponent<SpriteRenderer>().sprite = spriteDeadGoomba; 
            deadInstance.transform.SetParent(null);
            // A tied goomba also leaves behind an object tagged "Pad".
            if (isTied)
            {
                // instantiate a rope to off the player or take the rope
                GameObject padInstance = Instantiate(deadGoomba, transform);
                padInstance.transform.SetParent(null);
                padInstance.GetComponent<SpriteRenderer>().sprite = padSprite;
                padInstance.tag = "Pad";
            }
            Destroy(this.gameObject);
        }
    }

	public bool GoombaDieFire(){
		// allow or not a fire resistance mobs
		if (!isFireResistant) {
			GoombaDie ();
			return true;
		} else {
			return false;
		}
	}

	public void GoombaTiedUp(){
        //same as dead
        if (isAlive)
        {
            // The replacement is marked tied so that its later death drops the pad.
            GameObject tiedInstance = Instantiate(tiedUpGoomba, transform);
            tiedInstance.GetComponent<GoombaBehavior>().isTied = true;
            tiedInstance.transform.SetParent(null);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// FireBall Methods
    /// </summary>
    public void GoombaBecomeOnFire(){
		// ready to "play fire"
		if (isAlive) {
			isOnFire = true;
		}

	}

	//use by fireball
	public void GoombaChangeDirection(){
		// change Direction
		sprRend.flipX = !sprRend.flipX;
		// Keeps speed sign and sprite flip paired, as on terrain collisions.
		speed = -speed;
	}

	public void RealeaseGoomba()
	{
		// Spawned at the prefab's own position, not at this goomba's.
		Instantiate(normalGoomba, null);
		Debug.LogError("tient Martin ca c'est pour toi, il faut que le joueur récupère le pad/corde");
		Destroy(this.gameObject);
	}
}
