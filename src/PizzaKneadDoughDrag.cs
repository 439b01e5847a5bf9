using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PizzaKneadDoughDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		this.lastX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
	}

	private void OnMouseDrag()
	{
		float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
		PizzaKneadDoughObj.BarBool = PizzaKneadDoughObj.Comp_Bool && x != this.lastX;
		if (x != this.lastX)
		{
			PizzaKneadDoughObj obj = UnityEngine.Object.FindObjectOfType<PizzaKneadDoughObj>();
			base.GetComponent<SpriteRenderer>().sprite = ((x > this.lastX) ? obj.HandR : obj.HandL);
		}
		this.lastX = x;
	}

	private void OnMouseUp()
	{
		PizzaKneadDoughObj.BarBool = false;
	}

	private float lastX;
}
