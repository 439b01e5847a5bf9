using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class KneadMeatDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		this.offset = base.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	private void OnMouseDrag()
	{
		Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition) + this.offset;
		base.transform.position = new Vector3(vector.x, vector.y, base.transform.position.z);
		KneadMeatObj.BarBool = true;
		base.GetComponent<SpriteRenderer>().sprite = UnityEngine.Object.FindObjectOfType<KneadMeatObj>().CloseHand;
		if (!GameObject.Find("SpoonMix").GetComponent<AudioSource>().isPlaying)
		{
			GameObject.Find("SpoonMix").GetComponent<AudioSource>().Play();
		}
	}

	private void OnMouseUp()
	{
		KneadMeatObj.BarBool = false;
		base.GetComponent<SpriteRenderer>().sprite = UnityEngine.Object.FindObjectOfType<KneadMeatObj>().OpenHand;
		GameObject.Find("SpoonMix").GetComponent<AudioSource>().Stop();
	}

	private Vector3 offset;
}
