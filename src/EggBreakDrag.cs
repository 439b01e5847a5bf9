using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class EggBreakDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		this.startPos = base.transform.localPosition;
		this.offset = base.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	private void OnMouseDrag()
	{
		Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition) + this.offset;
		base.transform.position = new Vector3(vector.x, vector.y, base.transform.position.z);
	}

	private void OnMouseUp()
	{
		// An egg dropped on the bowl cracks; anywhere else it goes back.
		if (Vector2.Distance(base.transform.position, GameObject.Find("EggBowl").transform.position) < 1f)
		{
			SoundManager.instance.PlaySound(SoundManager.instance.eggSound);
			EggBreakObj eggBreakObj = Object.FindObjectOfType<EggBreakObj>();
			eggBreakObj.StartCoroutine(eggBreakObj.EggWork(base.gameObject));
			Object.Destroy(this);
		}
		else
		{
			base.transform.localPosition = this.startPos;
		}
	}

	private Vector3 startPos;

	private Vector3 offset;
}
