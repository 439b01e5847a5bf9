/*
 * Pressing stops and hides the HandAnim hint and shows the sauce knife. The knife's centre then
 * follows the pointer. On frames where it moved within 1.5 units of Pan, the bar runs and
 * SaucePizza grows 0.17 a second up to scale 1, filling from zero in about 5.9 seconds.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PizzaSauceDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		iTween.Stop(GameObject.Find("HandAnim"));
		GameObject.Find("HandAnim").GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<SpriteRenderer>().sprite = FindObjectOfType<PizzaSauceObj>().SauceKnife;
		lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	private void OnMouseDrag()
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(point.x, point.y, transform.position.z);
		Vector3 pan = GameObject.Find("Pan").transform.position;
		PizzaSauceObj.BarBool = point != lastPos && Mathf.Abs(point.x - pan.x) < 1.5f && Mathf.Abs(point.y - pan.y) < 1.5f;
		Transform sauce = GameObject.Find("SaucePizza").transform;
		if (PizzaSauceObj.BarBool)
		{
			float scale = Mathf.Min(sauce.localScale.x + 0.17f * Time.deltaTime, 1f);
			sauce.localScale = new Vector3(scale, scale, 1f);
		}
		lastPos = point;
	}

	private void OnMouseUp()
	{
		PizzaSauceObj.BarBool = false;
	}

	private Vector3 lastPos;
}
