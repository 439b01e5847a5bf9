using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRotation : MonoBehaviour
{
	public event Action ActionDownEvent;

	public event Action ActionMoveEvent;

	public event Action ActionUpEvent;

	private void Start()
	{
		this.zVal = base.gameObject.transform.localRotation.z;
		// count is static and would otherwise carry over from an earlier play of the scene.
		DragRotation.count = 0;
	}

	private void OnMouseDown()
	{
		Vector3 vector = Camera.main.WorldToScreenPoint(base.transform.position);
		vector = Input.mousePosition - vector;
		// 57.29578 converts radians to degrees; baseAngle keeps the handle from jumping to the
		// pointer's angle when the drag begins.
		this.baseAngle = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
		this.baseAngle -= Mathf.Atan2(base.transform.right.y, base.transform.right.x) * 57.29578f;
		SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
		GameObject.Find("Arrow").GetComponent<SpriteRenderer>().enabled = false;
		if (this.ActionDownEvent != null)
		{
			this.ActionDownEvent();
		}
	}

	private void OnMouseDrag()
	{
		Vector3 vector = Camera.main.WorldToScreenPoint(base.transform.position);
		vector = Input.mousePosition - vector;
		float num = Mathf.Atan2(vector.y, vector.x) * 57.29578f - this.baseAngle;
		// The sign of the shortest signed angle shows the drag direction; only negative
		// (clockwise) motion counts.
		float num2 = Mathf.DeltaAngle(base.transform.rotation.eulerAngles.z, num);
		if (this.rotationFlag == 0)
		{
			this.zVal = base.gameObject.transform.localRotation.z;
			this.rotationFlag = 1;
		}
		// rotationFlag is cleared when the stored z differs from the current one, so counting
		// resumes only after the handle has actually moved.
		if (this.zVal != base.gameObject.transform.localRotation.z)
		{
			this.rotationFlag = 0;
		}
		if (num2 > 0f)
		{
			base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, num));
			GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
			MeatMinceObj.BarBool = false;
		}
		if (num2 < 0f)
		{
			base.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, num));
			if (this.rotationFlag == 0)
			{
				DragRotation.count++;
				// Only even counts run the mincer animation and shrink the meat, so it moves in
				// alternate steps.
				if (DragRotation.count % 2 == 0)
				{
					GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = true;
					MeatMinceObj.BarBool = true;
					if (GameObject.Find("Meat").transform.localScale.x > 0f)
					{
						GameObject.Find("Meat").transform.localScale = new Vector3(GameObject.Find("Meat").transform.localScale.x - 0.3f * Time.deltaTime, GameObject.Find("Meat").transform.localScale.y - 0.3f * Time.deltaTime, 1f);
					}
				}
				else
				{
					MeatMinceObj.BarBool = false;
					GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
				}
				// The bowl starts to fill only after 200 counts and stops growing at scale 1.
				if (DragRotation.count > 200 && GameObject.Find("BowlMeat").transform.localScale.x < 1f)
				{
					GameObject.Find("BowlMeat").transform.localScale = new Vector3(GameObject.Find("BowlMeat").transform.localScale.x + 0.49f * Time.deltaTime, GameObject.Find("BowlMeat").transform.localScale.y + 0.49f * Time.deltaTime, 1f);
				}
				// At 290 counts the component and collider are removed, so no further drags are
				// taken.
				if (DragRotation.count >= 290)
				{
					UnityEngine.Object.Destroy(base.gameObject.GetComponent<DragRotation>());
					UnityEngine.Object.Destroy(base.gameObject.GetComponent<BoxCollider>());
					GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
				}
			}
			else
			{
				MeatMinceObj.BarBool = false;
				GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
			}
		}
		if (this.rotationFlag != 0)
		{
			MeatMinceObj.BarBool = false;
		}
		if (this.ActionMoveEvent != null)
		{
			this.ActionMoveEvent();
		}
	}

	private void OnMouseUp()
	{
		Cursor.visible = true;
		MeatMinceObj.BarBool = false;
		GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
		if (this.ActionUpEvent != null)
		{
			this.ActionUpEvent();
		}
	}

	public float rotationSpeed = 1f;

	public static int count = 0;

	private Vector3 screenPoint;

	private Vector3 offset;

	private float baseAngle;

	private int flag1;

	private int flag2;

	private Vector3 vpos;

	private int flagb;

	public Vector3 oldEulerAngles;

	private float previous;

	private Vector3 screenPos;

	private float angleOffset;

	private float zVal;

	private int rotationFlag;
}
