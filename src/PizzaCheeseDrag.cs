using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PizzaCheeseDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		this.startPos = base.transform.localPosition;
	}

	private void OnMouseDrag()
	{
		Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		base.transform.position = new Vector3(vector.x, vector.y, base.transform.position.z);
	}

	private void OnMouseUp()
	{
		PizzaCheeseObj obj = UnityEngine.Object.FindObjectOfType<PizzaCheeseObj>();
		Vector3 pan = obj.Pan.transform.position;
		if (Mathf.Abs(base.transform.position.x - pan.x) < 1.5f && Mathf.Abs(base.transform.position.y - pan.y) < 1.5f)
		{
			Transform father = base.transform.parent;
			// Each piece adds an equal share of what is left, so the last one fills the bar to 2.16.
			PizzaCheeseObj.val += (2.16f - PizzaCheeseObj.val) / father.childCount;
			PizzaCheeseObj.BarBool = true;
			base.transform.parent = obj.Pan.transform;
			if (father.childCount == 0)
			{
				obj.StartCoroutine(obj.CompCheck());
			}
			UnityEngine.Object.Destroy(this);
		}
		else
		{
			base.transform.localPosition = this.startPos;
		}
	}

	private Vector3 startPos;
}
