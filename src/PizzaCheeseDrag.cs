using UnityEngine;

/// <summary>
/// A cheese piece dropped on the moving pan stays on it and grows the bar; the last one ends the step
/// once the bar has grown.
/// </summary>
public class PizzaCheeseDrag : DropDrag
{
	protected override GameObject Target()
	{
		return FindObjectOfType<PizzaCheeseObj>().Pan;
	}

	protected override void Dropped(GameObject target)
	{
		Transform father = transform.parent;
		// Each piece adds an equal share of what is left, so the last one fills the bar to 2.16.
		PizzaCheeseObj.val += (2.16f - PizzaCheeseObj.val) / father.childCount;
		PizzaCheeseObj.BarBool = true;
		transform.parent = target.transform;
		if (father.childCount == 0)
		{
			PizzaCheeseObj obj = FindObjectOfType<PizzaCheeseObj>();
			obj.StartCoroutine(WhenFilled(() => PizzaCheeseObj.BarBool, obj.CompCheck()));
		}
	}
}
