/*
 * Bobs the object 0.1 units down and back in local space, forever, at speed 0.15.
 */
using UnityEngine;

public class HandMove : MonoBehaviour
{
	private void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y - 0.1f, "speed", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
	}

	private void Update()
	{
	}
}
