/*
 * Blinks this object's sprite by switching its alpha between 0 and 1. Each phase is held for a
 * random 0.5 to 1 second.
 */
using UnityEngine;
using System.Collections;

public class BlinkEffect : MonoBehaviour
{

	float time;

	void Start ()
	{
	
		StartCoroutine (blinkEffect ());
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator blinkEffect ()
	{
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f,0f);


		time=Random.Range(0.5f,1f);

		yield return new WaitForSeconds (time);


		gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f,1f);

		time=Random.Range(0.5f,1f);
		yield return new WaitForSeconds (time);

		// Each pass starts a fresh coroutine, so the cycle repeats until the object is deactivated
		// or destroyed.
		StartCoroutine (blinkEffect ());


	}
	
}
