using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CabbageIngredDrag : MonoBehaviour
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
		Vector3 vector = GameObject.Find("MeatBowl").transform.position;
		if (Mathf.Abs(base.transform.position.x - vector.x) < 1.5f && Mathf.Abs(base.transform.position.y - vector.y) < 1.5f)
		{
			UnityEngine.Object.Destroy(base.GetComponent<selectEffect>());
			iTween.Stop(base.gameObject);
			CabbageIngredObj ingred = UnityEngine.Object.FindObjectOfType<CabbageIngredObj>();
			if (base.name == "CrumsBowl" || base.name == "Salt" || base.name == "Nutmeg" || base.name == "BlackPepper")
			{
				ingred.StartCoroutine(ingred.CrumsWorking(base.gameObject));
			}
			else
			{
				ingred.StartCoroutine(ingred.OnionsWorking(base.gameObject));
			}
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
