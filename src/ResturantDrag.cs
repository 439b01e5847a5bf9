using UnityEngine;

/// <summary>
/// The dish dropped on the customer's table stays there.
/// </summary>
public class ResturantDrag : DropDrag
{
	protected override GameObject Target()
	{
		return Object.FindObjectOfType<ResturantObj>().Paths[ResturantObj.TableNmbr];
	}

	protected override bool Takes(GameObject target)
	{
		return target.activeInHierarchy && base.Over(target);
	}

	protected override void Dropped(GameObject target)
	{
		base.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, base.transform.position.z);
		GameObject.Find("HandAnim").GetComponent<SpriteRenderer>().enabled = false;
	}
}
