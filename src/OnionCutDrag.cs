/*
 * Slides the knife along local x only: with OnionCutObj.Hori set it cannot go below xVal,
 * otherwise not above it. On release it removes its collider and itself so it cuts once, hides
 * child 0, plays the cut sound and passes its final local position to OnionPieces.
 */
using UnityEngine;

public class OnionCutDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		offset = transform.localPosition.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
	}

	private void OnMouseDrag()
	{
		float x = Camera.main.ScreenToWorldPoint(Input.mousePosition).x + offset;
		if (FindObjectOfType<OnionCutObj>().Hori)
		{
			x = Mathf.Max(x, OnionCutObj.xVal);
		}
		else
		{
			x = Mathf.Min(x, OnionCutObj.xVal);
		}
		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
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
