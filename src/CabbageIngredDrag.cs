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
		Destroy(GetComponent<selectEffect>());
		iTween.Stop(gameObject);
		CabbageIngredObj ingred = FindObjectOfType<CabbageIngredObj>();
		if (name == "CrumsBowl" || name == "Salt" || name == "Nutmeg" || name == "BlackPepper")
		{
			ingred.StartCoroutine(ingred.CrumsWorking(gameObject));
		}
		else
		{
			ingred.StartCoroutine(ingred.OnionsWorking(gameObject));
		}
	}
}
