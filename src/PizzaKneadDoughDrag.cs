/*
 * Reads pointer x each drag frame without moving the object. The bar runs only while Comp_Bool
 * holds and x changed, and the sprite becomes HandR when moving right and HandL when moving left.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PizzaKneadDoughDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		lastX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
	}

	private void OnMouseDrag()
	{
		float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
		PizzaKneadDoughObj.BarBool = PizzaKneadDoughObj.Comp_Bool && x != lastX;
		if (x != lastX)
		{
			PizzaKneadDoughObj obj = FindObjectOfType<PizzaKneadDoughObj>();
			GetComponent<SpriteRenderer>().sprite = ((x > lastX) ? obj.HandR : obj.HandL);
		}
		lastX = x;
	}

	private void OnMouseUp()
	{
		PizzaKneadDoughObj.BarBool = false;
	}

	private float lastX;
}
