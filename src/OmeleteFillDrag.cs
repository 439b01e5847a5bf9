using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class OmeleteFillDrag : MonoBehaviour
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
		// The bowl dropped over the pan pours (child 1); the omelette and the steak scenes share it.
		if (Vector2.Distance(base.transform.position, GameObject.Find("Pan").transform.position) < 1f)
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
