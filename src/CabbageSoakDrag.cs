using UnityEngine;

/// <summary>
/// The leaves plate dropped on the pan tips the leaves in.
/// </summary>
public class CabbageSoakDrag : DropDrag
{
	protected override GameObject Target()
	{
		return FindObjectOfType<CabbageSoakObj>().Pan;
	}

	protected override void Dropped(GameObject target)
	{
		CabbageSoakObj soak = FindObjectOfType<CabbageSoakObj>();
		soak.StartCoroutine(soak.PlateWorking(transform.GetChild(0).gameObject, gameObject));
	}
}
