using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CabbageSoakDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		this.startPos = base.transform.position;
		this.offset = base.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	private void OnMouseDrag()
	{
		Vector3 vector = Camera.main.ScreenToWorldPoint(Input.mousePosition) + this.offset;
		base.transform.position = new Vector3(vector.x, vector.y, this.startPos.z);
	}

	private void OnMouseUp()
	{
		CabbageSoakObj soak = UnityEngine.Object.FindObjectOfType<CabbageSoakObj>();
		Vector3 vector = soak.Pan.transform.position;
		if (Mathf.Abs(base.transform.position.x - vector.x) < 1.5f && Mathf.Abs(base.transform.position.y - vector.y) < 1.5f)
		{
			soak.StartCoroutine(soak.PlateWorking(base.transform.GetChild(0).gameObject, base.gameObject));
			UnityEngine.Object.Destroy(this);
		}
		else
		{
			base.transform.position = this.startPos;
		}
	}

	private Vector3 startPos;

	private Vector3 offset;
}
