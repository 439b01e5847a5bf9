// Stand-in for 2D Toolkit's tk2dButton: when enabled and pressed, sends its TouchDown message (with Arg) to its target object.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string TouchDown;
	public int Arg;

	void OnMouseDown()
	{
		if (!enabled || string.IsNullOrEmpty(TouchDown))
		{
			return;
		}
		GameObject target = targetObject ? targetObject : gameObject;
		target.SendMessage(TouchDown, Arg);
	}
}
