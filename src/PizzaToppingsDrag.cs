using UnityEngine;

/// <summary>
/// A plate dropped on the pan tips its toppings in; a pepperoni slice dropped on the moving pan stays on
/// it and grows the bar, and the last one ends the step once the bar has grown.
/// </summary>
public class PizzaToppingsDrag : DropDrag
{
	protected override GameObject Target()
	{
		return FindObjectOfType<PizzaToppingsObj>().Pan;
	}

	protected override void Dropped(GameObject target)
	{
		PizzaToppingsObj obj = FindObjectOfType<PizzaToppingsObj>();
		Transform father = transform.parent;
		if (father == GameObject.Find("PepperoniPlate").transform)
		{
			// Each slice adds an equal share of what is left, so the last one fills the bar to 2.16.
			PizzaToppingsObj.val += (2.16f - PizzaToppingsObj.val) / father.childCount;
			PizzaToppingsObj.BarBool = true;
			transform.parent = target.transform;
			if (father.childCount == 0)
			{
				obj.StartCoroutine(WhenFilled(() => PizzaToppingsObj.BarBool, obj.CompCheck()));
			}
		}
		else
		{
			obj.StartCoroutine(obj.PlateWorking(transform.GetChild(0).gameObject, gameObject));
		}
	}
}
