using System.Collections;
using UnityEngine;

/// <summary>
/// What the drop drags share: the pressed object follows the pointer; dropped on its target it is
/// taken and its drag ends, anywhere else it goes back to where it was pressed.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public abstract class DropDrag : MonoBehaviour
{
	protected virtual void OnMouseDown()
	{
		startPos = transform.localPosition;
		offset = transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	protected virtual void OnMouseDrag()
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
		transform.position = new Vector3(point.x, point.y, transform.position.z);
	}

	protected virtual void OnMouseUp()
	{
		GameObject target = Target();
		if (Takes(target))
		{
			Dropped(target);
			Destroy(this);
		}
		else
		{
			transform.localPosition = startPos;
		}
	}

	protected virtual bool Takes(GameObject target)
	{
		return Over(target);
	}

	// Within a unit of the target's position, across and up.
	protected bool Over(GameObject target)
	{
		Vector3 at = target.transform.position;
		return Mathf.Abs(transform.position.x - at.x) < 1f && Mathf.Abs(transform.position.y - at.y) < 1f;
	}

	// Runs the step's check once the bar has grown to its last share, whatever the number of pieces.
	protected static IEnumerator WhenFilled(System.Func<bool> growing, IEnumerator check)
	{
		while (growing())
		{
			yield return null;
		}
		yield return check;
	}

	protected abstract GameObject Target();

	protected abstract void Dropped(GameObject target);

	protected Vector3 startPos;

	private Vector3 offset;
}
