using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PizzaToppingsDrag : MonoBehaviour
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
		PizzaToppingsObj obj = UnityEngine.Object.FindObjectOfType<PizzaToppingsObj>();
		Vector3 pan = obj.Pan.transform.position;
		if (Mathf.Abs(base.transform.position.x - pan.x) < 1.5f && Mathf.Abs(base.transform.position.y - pan.y) < 1.5f)
		{
			Transform father = base.transform.parent;
			if (father == GameObject.Find("PepperoniPlate").transform)
			{
				// Each slice adds an equal share of what is left, so the last one fills the bar to 2.16.
				PizzaToppingsObj.val += (2.16f - PizzaToppingsObj.val) / father.childCount;
				PizzaToppingsObj.BarBool = true;
				base.transform.parent = obj.Pan.transform;
				if (father.childCount == 0)
				{
					obj.StartCoroutine(obj.CompCheck());
				}
			}
			else
			{
				obj.StartCoroutine(obj.PlateWorking(base.transform.GetChild(0).gameObject, base.gameObject));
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
