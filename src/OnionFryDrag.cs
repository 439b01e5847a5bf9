using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class OnionFryDrag : MonoBehaviour
{
	private void Start()
	{
		OnionFryDrag.Stop = true;
	}

	private void OnMouseDown()
	{
		this.offset = base.transform.localPosition.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
	}

	private void OnMouseDrag()
	{
		if (OnionFryDrag.Stop)
		{
			float num = Camera.main.ScreenToWorldPoint(Input.mousePosition).x + this.offset;
			base.transform.localPosition = new Vector3(num, base.transform.localPosition.y, base.transform.localPosition.z);
			OnionFryObj.BarBool = true;
			OnionFryObj.Pointer_Bool = false;
		}
	}

	private void OnMouseUp()
	{
		if (OnionFryDrag.Stop)
		{
			OnionFryObj.BarBool = false;
			OnionFryObj.Pointer_Bool = true;
		}
	}

	public static bool Stop;

	private float offset;
}
