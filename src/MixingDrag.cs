using UnityEngine;

/// <summary>
/// Bottle, Pepper and Salt dropped over the bowl pour (child 0); the sticks stir in the bowl.
/// </summary>
public class MixingDrag : DropDrag
{
	protected override void OnMouseDown()
	{
		base.OnMouseDown();
		if (name == "Sticks")
		{
			SoundManager.instance.PlayLoop(SoundManager.instance.Mixer);
		}
	}

	protected override void OnMouseDrag()
	{
		Vector3 before = transform.position;
		base.OnMouseDrag();
		// The sticks stir only while they move in the bowl: the bar grows toward 2.16.
		if (name == "Sticks" && before != transform.position && Over(Target()))
		{
			SpriteRenderer fill = GameObject.Find("Fill").GetComponent<SpriteRenderer>();
			fill.size = new Vector2(Mathf.Min(fill.size.x + 0.5f * Time.deltaTime, 2.16f), fill.size.y);
		}
	}

	protected override void OnMouseUp()
	{
		if (name == "Sticks")
		{
			SoundManager.instance.StopLoop(SoundManager.instance.Mixer);
		}
		base.OnMouseUp();
	}

	protected override GameObject Target()
	{
		return GameObject.Find("BMilk");
	}

	protected override bool Takes(GameObject target)
	{
		return name != "Sticks" && Over(target);
	}

	protected override void Dropped(GameObject target)
	{
		GetComponent<SpriteRenderer>().enabled = false;
		transform.GetChild(0).gameObject.SetActive(true);
		MixingObj mixingObj = FindObjectOfType<MixingObj>();
		mixingObj.StartCoroutine(mixingObj.WorkMix(gameObject, startPos, GetComponent<SpriteRenderer>().sortingOrder));
	}
}
