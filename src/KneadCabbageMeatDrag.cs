/*
 * Moves the hand with the pointer in x and y at its own depth. Every drag frame, moved or not,
 * sets KneadCabbageMeatObj.BarBool, shows the closed hand and starts SpoonMix unless it is already
 * playing. Release clears the flag, shows the open hand and stops SpoonMix.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class KneadCabbageMeatDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	private void OnMouseDrag()
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
		transform.position = new Vector3(point.x, point.y, transform.position.z);
		KneadCabbageMeatObj.BarBool = true;
		GetComponent<SpriteRenderer>().sprite = FindObjectOfType<KneadCabbageMeatObj>().CloseHand;
		if (!GameObject.Find("SpoonMix").GetComponent<AudioSource>().isPlaying)
		{
			GameObject.Find("SpoonMix").GetComponent<AudioSource>().Play();
		}
	}

	private void OnMouseUp()
	{
		KneadCabbageMeatObj.BarBool = false;
		GetComponent<SpriteRenderer>().sprite = FindObjectOfType<KneadCabbageMeatObj>().OpenHand;
		GameObject.Find("SpoonMix").GetComponent<AudioSource>().Stop();
	}

	private Vector3 offset;
}
