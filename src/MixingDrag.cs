using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MixingDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		this.startPos = base.transform.localPosition;
		this.offset = base.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (base.gameObject.name == "Sticks")
		{
			SoundManager.instance.PlayLoop(SoundManager.instance.Mixer);
		}
	}

	private void OnMouseDrag()
	{
		Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition) + this.offset;
		vector.z = base.transform.position.z;
		// The sticks stir only while they move in the bowl: the bar grows toward 2.16.
		if (base.gameObject.name == "Sticks" && vector != base.transform.position && this.OverBowl())
		{
			SpriteRenderer component = GameObject.Find("Fill").GetComponent<SpriteRenderer>();
			component.size = new Vector2(Mathf.Min(component.size.x + 0.5f * Time.deltaTime, 2.16f), component.size.y);
		}
		base.transform.position = vector;
	}

	private void OnMouseUp()
	{
		// Bottle, Pepper and Salt dropped over the bowl pour (child 0); anything else goes back.
		if (base.gameObject.name != "Sticks" && this.OverBowl())
		{
			base.GetComponent<SpriteRenderer>().enabled = false;
			base.transform.GetChild(0).gameObject.SetActive(true);
			MixingObj mixingObj = Object.FindObjectOfType<MixingObj>();
			mixingObj.StartCoroutine(mixingObj.WorkMix(base.gameObject, this.startPos, base.GetComponent<SpriteRenderer>().sortingOrder));
			Object.Destroy(this);
		}
		else
		{
			if (base.gameObject.name == "Sticks")
			{
				SoundManager.instance.StopLoop(SoundManager.instance.Mixer);
			}
			base.transform.localPosition = this.startPos;
		}
	}

	private bool OverBowl()
	{
		return Vector2.Distance(base.transform.position, GameObject.Find("BMilk").transform.position) < 1f;
	}

	private Vector3 startPos;

	private Vector3 offset;
}
