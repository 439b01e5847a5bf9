using UnityEngine;

/// <summary>
/// A shape dropped on its shadow stays there and the next shape pops up.
/// </summary>
public class MatchShapeDrag : DropDrag
{
	protected override GameObject Target()
	{
		return GameObject.Find(name + "Shadow");
	}

	protected override void Dropped(GameObject target)
	{
		// Each placed shape adds an equal share of the 2.16 full bar: what is left over the shapes left.
		MatchingObj.val += (2.16f - MatchingObj.val) / GameObject.Find("Creation").transform.childCount;
		MatchingObj.BarBool = true;
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y, transform.position.z);
		transform.parent = target.transform;
		MatchingObj match = FindObjectOfType<MatchingObj>();
		match.StartCoroutine(match.Match());
	}
}
