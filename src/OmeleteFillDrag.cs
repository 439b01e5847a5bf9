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
		base.GetComponent<SpriteRenderer>().enabled = false;
		base.transform.GetChild(1).gameObject.SetActive(true);
		OmeleteMakingObj omeleteMakingObj = Object.FindObjectOfType<OmeleteMakingObj>();
		if (omeleteMakingObj)
		{
			omeleteMakingObj.StartCoroutine(omeleteMakingObj.OmeleteFill(base.gameObject, this.startPos));
		}
		else
		{
			SteakMakingObj steakMakingObj = Object.FindObjectOfType<SteakMakingObj>();
			steakMakingObj.StartCoroutine(steakMakingObj.OmeleteFill(base.gameObject, this.startPos));
		}
	}
}
