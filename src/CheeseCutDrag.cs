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
		Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
		vector.z = transform.position.z;
		// Only a moving tool works: the bar grows toward 2.16 while the pointer moves.
		if (vector != transform.position)
		{
			SpriteRenderer component = GameObject.Find("Fill").GetComponent<SpriteRenderer>();
			component.size = new Vector2(Mathf.Min(component.size.x + 0.5f * Time.deltaTime, 2.16f), component.size.y);
		}
		transform.position = vector;
	}

	private void OnMouseUp()
	{
		transform.localPosition = startPos;
	}

	private Vector3 startPos;

	private Vector3 offset;
}
