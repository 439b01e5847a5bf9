using UnityEngine;

/// <summary>
/// An egg dropped on the bowl cracks into it.
/// </summary>
public class EggBreakDrag : DropDrag
{
	protected override GameObject Target()
	{
		return GameObject.Find("EggBowl");
	}

	protected override void Dropped(GameObject target)
	{
		SoundManager.instance.PlaySound(SoundManager.instance.eggSound);
		EggBreakObj eggBreakObj = FindObjectOfType<EggBreakObj>();
		eggBreakObj.StartCoroutine(eggBreakObj.EggWork(gameObject));
	}
}
