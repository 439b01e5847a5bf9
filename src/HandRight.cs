/*
 * Sways the object 0.1 units left and back in local space, forever, at speed 0.15.
 */
using UnityEngine;

public class HandRight : MonoBehaviour
{
	private void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.localPosition.x - 0.1f, "speed", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
	}

	private void Update()
	{
	}
}
