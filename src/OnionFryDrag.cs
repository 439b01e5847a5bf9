/*
 * Slides along local x only while the shared static Stop is true, which Start sets. Dragging turns
 * OnionFryObj.BarBool on and Pointer_Bool off, and release swaps them back; clearing Stop
 * elsewhere freezes both.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class OnionFryDrag : MonoBehaviour
{
	private void Start()
	{
		Stop = true;
	}

	private void OnMouseDown()
	{
		offset = transform.localPosition.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
	}

	private void OnMouseDrag()
	{
		if (Stop)
		{
			float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x + offset;
			transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
			OnionFryObj.BarBool = true;
			OnionFryObj.Pointer_Bool = false;
		}
	}

	private void OnMouseUp()
	{
		if (Stop)
		{
			OnionFryObj.BarBool = false;
			OnionFryObj.Pointer_Bool = true;
		}
	}

	public static bool Stop;

	private float offset;
}
