/*
 * The target is Paths[TableNmbr], and a drop counts only while that point is active and within one
 * unit. The dish then snaps to it, keeping its depth, and HandAnim is hidden.
 */
using UnityEngine;

/// <summary>
/// The dish dropped on the customer's table stays there.
/// </summary>
public class ResturantDrag : DropDrag
{
	protected override GameObject Target()
	{
		return FindObjectOfType<ResturantObj>().Paths[ResturantObj.TableNmbr];
	}

	protected override bool Takes(GameObject target)
	{
		return target.activeInHierarchy && Over(target);
	}

	protected override void Dropped(GameObject target)
	{
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y, transform.position.z);
		GameObject.Find("HandAnim").GetComponent<SpriteRenderer>().enabled = false;
	}
}
