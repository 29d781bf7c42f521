// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, the yield instructions and the attributes the scripts carry. The life cycle itself
// runs in Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum PrimitiveType { Cube }

	/// <summary>
	/// Marks a field (or, as some scripts use it, a method) as hidden from the editor; no effect here.
	/// </summary>
	public class HideInInspector : Attribute { }

	/// <summary>
	/// Marks a script that also runs in the editor; no effect here.
	/// </summary>
	public class ExecuteInEditMode : Attribute { }

	/// <summary>
	/// Base of every engine object. As in the engine, a destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		[NonSerialized] string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Removes a GameObject (with its children) or a component at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { Host.Destroy(obj, 0f); }

		/// <summary>
		/// Removes the object once t seconds of game time have passed.
		/// </summary>
		public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }

		/// <summary>
		/// Keeps the object's root across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		/// <summary>
		/// Copies the whole hierarchy with its components' fields; references inside it point at the copies.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		/// <summary>
		/// The live components of type T in the running scene.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object { return Host.Live<T>().ToArray(); }
	}

	/// <summary>
	/// A scene object: a name, tag, layer, active flag, components and a Transform.
	/// </summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool keep, asset;
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// True for prefab templates (Host.Prefab) and their children: kept out of the running scene.
		/// </summary>
		internal bool IsAsset { get { return transform.root.gameObject.asset; } }
		internal bool Live { get { return !destroyed && !IsAsset && activeInHierarchy; } }

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Behaviour b = c as Behaviour;
			if (b != null) Host.Wake(b);
			return c;
		}

		/// <summary>
		/// The components of type T on this object itself that are not destroyed.
		/// </summary>
		internal IEnumerable<T> Own<T>()
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) yield return (T)(object)c;
			}
		}

		public T GetComponent<T>()
		{
			foreach (T c in Own<T>()) return c;
			return default(T);
		}

		/// <summary>
		/// The components of this object and its descendants that are active in the hierarchy.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.Subtree(this))
			{
				if (go.activeInHierarchy) found.AddRange(go.Own<T>());
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			if (!value) Host.SetLive(this, false);
			active = value;
			if (value) Host.SetLive(this, true);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		/// <summary>
		/// Calls the method of that name, private or public, on every script of an active object; a
		/// method returning IEnumerator runs as a coroutine.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed) received |= Host.Call((MonoBehaviour)c, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.objects)
			{
				if (go.Live && go.tag == tag) return go;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.objects)
			{
				if (go.Live && go.name == name) return go;
			}
			return null;
		}

		/// <summary>
		/// The blank placeholder art: a unit cube mesh with a MeshRenderer and a BoxCollider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().mesh = Mesh.Cube();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
	}

	/// <summary>
	/// Position, rotation and scale, relative to the parent.
	/// </summary>
	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localSize = Vector3.one;
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// Setting the parent keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				localSize = value == null ? s : Divide(s, value.lossyScale);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localSize; } set { localSize = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localSize : Vector3.Scale(parentTransform.lossyScale, localSize); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPos + localRot * Vector3.Scale(localSize, p);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(localRot) * (inParent - localPos), localSize);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }

		/// <summary>
		/// Turns about the object's own axes by Euler angles in degrees.
		/// </summary>
		public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}

	/// <summary>
	/// A component that can be enabled and disabled; OnEnable and OnDisable follow.
	/// </summary>
	public class Behaviour : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal bool awoken;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled) return;
				if (!value) Host.Sleep(this);
				isEnabled = value;
				if (value) Host.Wake(this);
			}
		}
	}

	/// <summary>
	/// Base of the scripts: messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
	/// OnTriggerEnter) are found by name, and coroutines run on it.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
	}

	public class YieldInstruction { }

	/// <summary>
	/// Resumes a coroutine once this much scaled game time has passed.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Resumes a coroutine on the next frame.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>
	/// A running coroutine.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal double resumeAt;
		internal bool stopped;
	}
}
