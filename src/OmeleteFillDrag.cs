using UnityEngine;

/// <summary>
/// The egg bowl dropped over the pan pours (child 1); the omelette and the steak scenes share it.
/// </summary>
public class OmeleteFillDrag : DropDrag
{
	protected override GameObject Target()
	{
		return GameObject.Find("Pan");
	}

	protected override void Dropped(GameObject target)
	{
		GetComponent<SpriteRenderer>().enabled = false;
		transform.GetChild(1).gameObject.SetActive(true);
		OmeleteMakingObj omeleteMakingObj = FindObjectOfType<OmeleteMakingObj>();
		if (omeleteMakingObj)
		{
			omeleteMakingObj.StartCoroutine(omeleteMakingObj.OmeleteFill(gameObject, startPos));
		}
		else
		{
			SteakMakingObj steakMakingObj = FindObjectOfType<SteakMakingObj>();
			steakMakingObj.StartCoroutine(steakMakingObj.OmeleteFill(gameObject, startPos));
		}
	}
}
