// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. A scene is every live GameObject; messages (Awake, OnEnable, Start, Update, OnMouse…,
// SendMessage) are found by name up the class hierarchy, private or public, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// ToString gives the bare name, while Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() => name;

		/// <summary>
		/// Destroy acts at once here: the object or component is removed and reads as null straight
		/// away, so code after Destroy(this) runs on a destroyed behaviour. Unity defers
		/// destruction until after the current frame's update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o)
			{
				return;
			}
			if (o is GameObject go)
			{
				go.Kill();
			}
			else if (o is Component c && !(c is Transform))
			{
				c.gameObject.RemoveComponent(c);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.scene.ToList())
			{
				if (go.activeInHierarchy)
				{
					T found = go.components.OfType<T>().FirstOrDefault(c => c);
					if (found)
					{
						return found;
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// The name is matched whole, so "Parent/Child" finds only an object with that exact name;
		/// Unity reads '/' as a hierarchy path.
		/// </summary>
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

		public void SetActive(bool value)
		{
			if (active == value || destroyed)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
			{
				Activation(value);
			}
		}

		// Runs Awake / OnEnable or OnDisable through this object and the children that follow it.
		void Activation(bool on)
		{
			if (!on)
			{
				Engine.StopCoroutines(b => b.gameObject == this);
			}
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				if (on)
				{
					b.Wake();
				}
				else if (b.enabled && b.awake)
				{
					b.Message("OnDisable");
				}
			}
			foreach (Transform child in transform.children.ToList())
			{
				if (child.gameObject.active)
				{
					child.gameObject.Activation(on);
				}
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes<RequireComponent>(true))
			{
				if (GetComponent(need.m_Type0) is null)
				{
					AddComponent(need.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy)
			{
				b.Wake();
			}
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => (c as Object));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => c && type.IsInstanceOfType(c));

		/// <summary>
		/// Only OnDisable is sent when a behaviour or its object is destroyed; Unity also calls
		/// OnDestroy, which nothing here ever sends.
		/// </summary>
		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.enabled && b.awake && activeInHierarchy)
				{
					b.Message("OnDisable");
				}
				Engine.StopCoroutines(x => x == b);
			}
			c.destroyed = true;
			components.Remove(c);
		}

		internal void Kill()
		{
			foreach (Transform child in transform.children.ToList())
			{
				child.gameObject.Kill();
			}
			foreach (Component c in components.ToList())
			{
				RemoveComponent(c);
			}
			transform.parent?.children.Remove(transform);
			destroyed = true;
			Engine.scene.Remove(this);
		}

		public void SendMessage(string methodName) => Send(methodName, null, false);

		public void SendMessage(string methodName, object value) => Send(methodName, value, true);

		void Send(string methodName, object value, bool hasValue)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				received |= b.Message(methodName, value, hasValue);
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set
			{
				if (on == value)
				{
					return;
				}
				on = value;
				if (this is MonoBehaviour b && b.awake && gameObject.activeInHierarchy)
				{
					b.Message(value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal bool awake, started;

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Message("Awake");
			}
			if (enabled && !destroyed && gameObject.activeInHierarchy)
			{
				Message("OnEnable");
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; found is null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[(type, name)] = found;
			}
			return found;
		}

		// Calls the named message if this behaviour has it; an IEnumerator result runs as a coroutine.
		internal bool Message(string name, object value = null, bool hasValue = false)
		{
			MethodInfo m = Find(GetType(), name);
			if (m is null || destroyed)
			{
				return false;
			}
			object[] args = m.GetParameters().Length == 1 ? new[] { hasValue ? value : null } : null;
			try
			{
				if (m.Invoke(this, args) is IEnumerator routine)
				{
					StartCoroutine(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Engine.Fail(e.InnerException);
			}
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.routines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Find(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines() => Engine.StopCoroutines(b => b == this);

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
				localScale = up is null ? s : Divide(s, up.lossyScale);
			}
		}

		public void SetParent(Transform p) => parent = p;

		public Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);

		public Vector3 position
		{
			get => up is null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition);
			set => localPosition = up is null ? value : Divide(Quaternion.Inverse(up.rotation) * (value - up.position), up.lossyScale);
		}

		public Quaternion rotation
		{
			get => up is null ? localRotation : up.rotation * localRotation;
			set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		public Vector3 right => rotation * Vector3.right;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);

		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		static float Over(float a, float b) => b == 0f ? 0f : a / b;

		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Over(a.x, b.x), Over(a.y, b.y), Over(a.z, b.z));
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		double resumeAt;
		long frame;
		Coroutine waitFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		// A yield waits at least for the next frame; WaitForSeconds also for scaled time.
		internal bool Ready => (waitFor is null || waitFor.done) && Engine.frameCount > frame && Time.now >= resumeAt;

		// Runs the routine up to its next yield.
		internal void Step()
		{
			waitFor = null;
			resumeAt = 0;
			frame = Engine.frameCount;
			try
			{
				while (stack.Count > 0)
				{
					IEnumerator top = stack.Peek();
					if (!top.MoveNext())
					{
						stack.Pop();
						continue;
					}
					object current = top.Current;
					if (current is IEnumerator nested)
					{
						stack.Push(nested);
						continue;
					}
					if (current is Coroutine other)
					{
						waitFor = other;
					}
					else if (current is WaitForSeconds wait)
					{
						resumeAt = Time.now + wait.seconds;
					}
					return;
				}
			}
			catch (Exception e)
			{
				Engine.Fail(e);
			}
			done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}
}
