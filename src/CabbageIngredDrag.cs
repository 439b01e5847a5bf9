using UnityEngine;

/// <summary>
/// The onion plate, then the crumbs, salt, nutmeg and pepper, dropped on the meat bowl go in.
/// </summary>
public class CabbageIngredDrag : DropDrag
{
	protected override GameObject Target()
	{
		return GameObject.Find("MeatBowl");
	}

	protected override void Dropped(GameObject target)
	{
		Object.Destroy(base.GetComponent<selectEffect>());
		iTween.Stop(base.gameObject);
		CabbageIngredObj ingred = Object.FindObjectOfType<CabbageIngredObj>();
		if (base.name == "CrumsBowl" || base.name == "Salt" || base.name == "Nutmeg" || base.name == "BlackPepper")
		{
			ingred.StartCoroutine(ingred.CrumsWorking(base.gameObject));
		}
		else
		{
			ingred.StartCoroutine(ingred.OnionsWorking(base.gameObject));
		}
	}
}
