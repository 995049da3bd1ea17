/*
 * Removes its own GameObject once lifetime seconds of scaled game time have passed, timed by a
 * coroutine started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurnManager : MonoBehaviour {

	public float lifetime = 3f;
	
	void Start () {
		StartCoroutine (Lifetime ());
	}

	private void Update()
	{
		
	}

	
	IEnumerator Lifetime(){
		yield return new WaitForSeconds(lifetime);
		Destroy (this.gameObject);
	}
}
