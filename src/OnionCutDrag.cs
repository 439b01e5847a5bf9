using UnityEngine;

public class OnionCutDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		this.offset = base.transform.localPosition.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
	}

	private void OnMouseDrag()
	{
		float num = Camera.main.ScreenToWorldPoint(Input.mousePosition).x + this.offset;
		if (UnityEngine.Object.FindObjectOfType<OnionCutObj>().Hori)
		{
			num = Mathf.Max(num, OnionCutObj.xVal);
		}
		else
		{
			num = Mathf.Min(num, OnionCutObj.xVal);
		}
		base.transform.localPosition = new Vector3(num, base.transform.localPosition.y, base.transform.localPosition.z);
	}

	private void OnMouseUp()
	{
		OnionCutObj onionCutObj = UnityEngine.Object.FindObjectOfType<OnionCutObj>();
		UnityEngine.Object.Destroy(base.GetComponent<BoxCollider>());
		UnityEngine.Object.Destroy(this);
		base.transform.GetChild(0).gameObject.SetActive(false);
		SoundManager.instance.PlaySound(SoundManager.instance.OnionCut);
		onionCutObj.StartCoroutine(onionCutObj.OnionPieces(base.gameObject, base.transform.localPosition));
	}

	private float offset;
}
