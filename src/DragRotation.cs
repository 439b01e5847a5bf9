/*
 * Turns a handle about the z axis by mouse drag and counts its clockwise motion to drive a mincing
 * step. Down records the pointer's angle relative to the handle. Drag rotates the handle to follow
 * the pointer and, on clockwise motion, advances a shared counter that toggles the mincer
 * animation and MeatMinceObj.BarBool, shrinks the meat and grows the bowl's meat. Up stops the
 * animation and bar. Each handler raises its event last, and only when it has subscribers.
 */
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
		// count is static, so every instance shares it and it survives scene loads; Start zeroes
		// it for each new run.
		zVal = gameObject.transform.localRotation.z;
		count = 0;
	}

	private void OnMouseDown()
	{
		Vector3 dir = Camera.main.WorldToScreenPoint(transform.position);
		dir = Input.mousePosition - dir;
		// baseAngle keeps the handle from jumping to the pointer's angle when the drag begins.
		baseAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		baseAngle -= Mathf.Atan2(transform.right.y, transform.right.x) * Mathf.Rad2Deg;
		SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
		GameObject.Find("Arrow").GetComponent<SpriteRenderer>().enabled = false;
		if (ActionDownEvent != null)
		{
			ActionDownEvent();
		}
	}

	private void OnMouseDrag()
	{
		Vector3 dir = Camera.main.WorldToScreenPoint(transform.position);
		dir = Input.mousePosition - dir;
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - baseAngle;
		// DeltaAngle gives the shortest signed turn from the current z angle to the pointer's;
		// positive is counterclockwise, negative clockwise.
		float delta = Mathf.DeltaAngle(transform.rotation.eulerAngles.z, angle);
		// rotationFlag alternates: a 0 captures zVal and becomes 1, and a later call that finds
		// the rotation changed clears it, so count advances at most every other drag frame.
		if (rotationFlag == 0)
		{
			zVal = gameObject.transform.localRotation.z;
			rotationFlag = 1;
		}
		if (zVal != gameObject.transform.localRotation.z)
		{
			rotationFlag = 0;
		}
		if (delta > 0f)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
			GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
			MeatMinceObj.BarBool = false;
		}
		if (delta < 0f)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
			if (rotationFlag == 0)
			{
				count++;
				// Even counts run the mincer and shrink the meat by 0.3 per second; odd counts
				// stop it.
				if (count % 2 == 0)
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
				// Past 200 counted steps the bowl's meat grows by 0.49 per second until its x
				// scale reaches 1.
				if (count > 200 && GameObject.Find("BowlMeat").transform.localScale.x < 1f)
				{
					GameObject.Find("BowlMeat").transform.localScale = new Vector3(GameObject.Find("BowlMeat").transform.localScale.x + 0.49f * Time.deltaTime, GameObject.Find("BowlMeat").transform.localScale.y + 0.49f * Time.deltaTime, 1f);
				}
				// At 290 the component and its collider are destroyed, so no further mouse events
				// reach this handle.
				if (count >= 290)
				{
					Destroy(gameObject.GetComponent<DragRotation>());
					Destroy(gameObject.GetComponent<BoxCollider>());
					GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
				}
			}
			else
			{
				MeatMinceObj.BarBool = false;
				GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
			}
		}
		if (rotationFlag != 0)
		{
			MeatMinceObj.BarBool = false;
		}
		if (ActionMoveEvent != null)
		{
			ActionMoveEvent();
		}
	}

	private void OnMouseUp()
	{
		// Up always clears BarBool and stops the animator, whatever state the drag ended in.
		Cursor.visible = true;
		MeatMinceObj.BarBool = false;
		GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
		if (ActionUpEvent != null)
		{
			ActionUpEvent();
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
