/*
 * Drags a tool with the pointer and, on release, returns it to the local position it had when
 * pressed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CheeseCutDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		startPos = transform.localPosition;
		offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	private void OnMouseDrag()
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
		point.z = transform.position.z;
		// Only a moving tool works: the bar grows toward 2.16 while the pointer moves.
		if (point != transform.position)
		{
			SpriteRenderer fill = GameObject.Find("Fill").GetComponent<SpriteRenderer>();
			// Each moving frame at 60 fps adds about 0.0083, so an empty bar reaches 2.16 after
			// about 4.3 seconds of motion.
			fill.size = new Vector2(Mathf.Min(fill.size.x + 0.5f * Time.deltaTime, 2.16f), fill.size.y);
		}
		transform.position = point;
	}

	private void OnMouseUp()
	{
		transform.localPosition = startPos;
	}

	private Vector3 startPos;

	private Vector3 offset;
}
