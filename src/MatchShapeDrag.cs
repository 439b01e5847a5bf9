using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MatchShapeDrag : MonoBehaviour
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
		GameObject shadow = GameObject.Find(base.name + "Shadow");
		Vector3 vector = shadow.transform.position;
		if (Mathf.Abs(base.transform.position.x - vector.x) < 1f && Mathf.Abs(base.transform.position.y - vector.y) < 1f)
		{
			// Each placed shape adds an equal share of the 2.16 full bar: what is left over the shapes left.
			MatchingObj.val += (2.16f - MatchingObj.val) / GameObject.Find("Creation").transform.childCount;
			MatchingObj.BarBool = true;
			base.transform.position = new Vector3(vector.x, vector.y, this.startPos.z);
			base.transform.parent = shadow.transform;
			MatchingObj match = UnityEngine.Object.FindObjectOfType<MatchingObj>();
			match.StartCoroutine(match.Match());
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
