using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ResturantDrag : MonoBehaviour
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
		GameObject path = UnityEngine.Object.FindObjectOfType<ResturantObj>().Paths[ResturantObj.TableNmbr];
		Vector3 vector = path.transform.position;
		if (path.activeInHierarchy && Mathf.Abs(base.transform.position.x - vector.x) < 1f && Mathf.Abs(base.transform.position.y - vector.y) < 1f)
		{
			base.transform.position = new Vector3(vector.x, vector.y, this.startPos.z);
			GameObject.Find("HandAnim").GetComponent<SpriteRenderer>().enabled = false;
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
