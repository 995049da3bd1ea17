/*
 * Kills the player when a trigger tagged Block is entered or when DeathOfPlayer is called. It
 * plays the death sounds, fires the parent Animator's isDead trigger and stops horizontal
 * movement, then fades a black UI image in and reloads the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Death : MonoBehaviour {
	[SerializeField]
	private PlayerSounds playerSounds;
	private bool isAlive = true;
	public GameObject black;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D collision){
		if (collision.CompareTag ("Block")) {
			// The flag keeps repeated Block hits from starting the death sequence again.
			if(isAlive){
				playerSounds.PlayHeadThump ();
				DeathOfPlayer ();
			}
		}
	}

	public void DeathOfPlayer(){
        Debug.Log(" your are dead ");
        isAlive = false;
        GetComponentInParent<Animator> ().SetTrigger ("isDead");
        StartCoroutine(KillPlayer());
	}

    IEnumerator KillPlayer()
    {
        playerSounds.PlayDeath();
        GetComponentInParent<Mvt>().xSpeed = 0f;
        // This is a realtime wait, so the 1.6 s delay still runs when the time scale is zero.
        yield return new WaitForSecondsRealtime(1.6f);
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        float i = 0f;
        // Alpha rises by 0.05 per frame from 0 to just under 3, which takes about 60 frames.
        while (i < 3f)
        {
            Debug.Log(i.ToString());
            Color black_col = black.GetComponent<Image>().color;
            black_col.a = i;
            black.GetComponent<Image>().color = black_col;
            yield return null;
            i += 0.05f;
        }
        // Resets the time scale to 1 before the scene reloads.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
