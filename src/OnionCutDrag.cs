using UnityEngine;

public class OnionCutDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		offset = transform.localPosition.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
	}

	private void OnMouseDrag()
	{
		float num = Camera.main.ScreenToWorldPoint(Input.mousePosition).x + offset;
		if (FindObjectOfType<OnionCutObj>().Hori)
		{
			num = Mathf.Max(num, OnionCutObj.xVal);
		}
		else
		{
			num = Mathf.Min(num, OnionCutObj.xVal);
		}
		transform.localPosition = new Vector3(num, transform.localPosition.y, transform.localPosition.z);
	}

	private void OnMouseUp()
	{
		OnionCutObj onionCutObj = FindObjectOfType<OnionCutObj>();
		Destroy(GetComponent<BoxCollider>());
		Destroy(this);
		transform.GetChild(0).gameObject.SetActive(false);
		SoundManager.instance.PlaySound(SoundManager.instance.OnionCut);
		onionCutObj.StartCoroutine(onionCutObj.OnionPieces(gameObject, transform.localPosition));
	}

	private float offset;
}
