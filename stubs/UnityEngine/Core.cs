// Stand-in for the Unity 4 engine's object model and frame loop (UnityEngine.dll): objects, game objects,
// components, transforms, the life cycle, coroutines, messages, time, loading and the web requests the
// scripts make. Written for this project's scripts from their calls; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }
	[Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263,
		Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269,
		KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		F13 = 294, F14 = 295, F15 = 296,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, RightApple = 309, RightCommand = 309, LeftApple = 310, LeftCommand = 310, LeftWindows = 311, RightWindows = 312,
		AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	// ---------------------------------------------------------------- objects

	public class Object
	{
		static int s_NextId;
		readonly int m_InstanceID = ++s_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return m_InstanceID; }
		public override int GetHashCode() { return m_InstanceID; }
		public override bool Equals(object other)
		{
			if (other == null) return m_Destroyed;
			return ReferenceEquals(this, other);
		}
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}
		public static Object FindObjectOfType(Type type) { return Engine.FindObjects(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Engine.FindObjects(type).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindSceneObjectsOfType(Type type) { return FindObjectsOfType(type); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal bool m_DontDestroy;
		Transform m_Transform;

		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_IsAsset = Engine.BuildingAssets;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!m_IsAsset) Engine.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>(); else go.AddComponent<BoxCollider>();
			return go;
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		/// <summary>Unity 3's flag: reads activeInHierarchy, writes SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			List<GameObject> tree = Engine.Tree(this);
			List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
			m_ActiveSelf = value;
			Engine.ActivationChanged(tree, before);
		}
		public void SetActiveRecursively(bool state)
		{
			List<GameObject> tree = Engine.Tree(this);
			List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
			foreach (GameObject g in tree) g.m_ActiveSelf = state;
			Engine.ActivationChanged(tree, before);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { Type t = Engine.FindType(type); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) { return Engine.Typed(m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed), type); }
		public T[] GetComponents<T>() where T : Component { return m_Components.OfType<T>().Where(c => !c.m_Destroyed).ToArray(); }
		public Component GetComponentInChildren(Type type)
		{
			return Engine.Tree(this).Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return Engine.Typed(Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)), type);
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject g in Engine.Tree(this)) any |= Engine.Send(g, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = transform; t != null; t = t.parent) any |= Engine.Send(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.Find(name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.LiveObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject?.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag(string tag) { return m_GameObject.tag == tag; }

		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Light light { get { return m_GameObject.light; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public GUIText guiText { get { return m_GameObject.guiText; } }
		public GUITexture guiTexture { get { return m_GameObject.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return m_GameObject.particleEmitter; } }
		public ParticleSystem particleSystem { get { return m_GameObject.particleSystem; } }
		public ConstantForce constantForce { get { return m_GameObject.constantForce; } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				bool wasOn = Engine.IsLive(this);
				m_Enabled = value;
				Engine.EnabledChanged(this, wasOn);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator routine = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, (string)null); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
	}

	// ---------------------------------------------------------------- transform

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			m_Parent?.m_Children.Remove(this);
			m_Parent = newParent;
			newParent?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				if (newParent != null)
				{
					Vector3 ps = newParent.lossyScale;
					m_LocalScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
				}
				else m_LocalScale = scale;
			}
		}
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.m_Parent) if (t == parent) return true;
			return false;
		}
		public void DetachChildren() { foreach (Transform c in m_Children.ToList()) c.parent = null; }
		public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }

		/// <summary>Finds a child by name, or a descendant by a path "a/b/c"; inactive children are found too.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.m_Children.FirstOrDefault(c => c.name == part && !c.m_Destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 v = position;
			for (Transform t = this; t != null; t = t.m_Parent) v = t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, v) + t.m_LocalPosition;
			return v;
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 v = m_Parent == null ? position : m_Parent.InverseTransformPoint(position);
			v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
			return new Vector3(m_LocalScale.x == 0 ? 0 : v.x / m_LocalScale.x, m_LocalScale.y == 0 ? 0 : v.y / m_LocalScale.y, m_LocalScale.z == 0 ? 0 : v.z / m_LocalScale.z);
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
		public Vector3 InverseTransformDirection(float x, float y, float z) { return InverseTransformDirection(new Vector3(x, y, z)); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position += relativeTo == null ? translation : relativeTo.TransformDirection(translation);
		}

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void RotateAround(Vector3 axis, float angle) { Rotate(axis, angle, Space.World); }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return m_Parent == null ? m : m_Parent.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
	}

	// ---------------------------------------------------------------- assets

	public class Texture : Object
	{
		public int width { get; set; } = 64;
		public int height { get; set; } = 64;
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void SetPixel(int x, int y, Color color)
		{
			if (m_Pixels == null) m_Pixels = new Color[width * height];
			if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color;
		}
		public Color GetPixel(int x, int y)
		{
			if (m_Pixels == null || x < 0 || y < 0 || x >= width || y >= height) return Color.clear;
			return m_Pixels[y * width + x];
		}
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
	}

	public class Font : Object { }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; foreach (var kv in source.m_Values) m_Values[kv.Key] = kv.Value; }
		public Material(string contents) { }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return m_Values.TryGetValue("_MainTex_Scale", out object v) ? (Vector2)v : Vector2.one; } set { m_Values["_MainTex_Scale"] = value; } }
		public void SetColor(string propertyName, Color color) { m_Values[propertyName] = color; }
		public Color GetColor(string propertyName) { return m_Values.TryGetValue(propertyName, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string propertyName, float value) { m_Values[propertyName] = value; }
		public float GetFloat(string propertyName) { return m_Values.TryGetValue(propertyName, out object v) ? (float)v : 0f; }
		public void SetTexture(string propertyName, Texture texture) { m_Values[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return m_Values.TryGetValue(propertyName, out object v) ? (Texture)v : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Values[propertyName + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return m_Values.TryGetValue(propertyName + "_Offset", out object v) ? (Vector2)v : Vector2.zero; }
		public bool HasProperty(string propertyName) { return m_Values.ContainsKey(propertyName); }
	}

	public class TextAsset : Object
	{
		public string text { get; set; } = "";
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	// ---------------------------------------------------------------- GUI elements (components)

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
		public virtual Rect GetScreenRect() { return new Rect(0, 0, 0, 0); }
	}

	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Material material { get; set; } = new Material((Shader)null);
		public Font font { get; set; }
		public Vector2 pixelOffset { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public float tabSize { get; set; } = 4f;
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public bool richText { get; set; } = true;
		public Color color { get; set; } = Color.white;
		// The text's extent at a plain 8 by 16 pixels a character, hanging from its position.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			string[] lines = text.Split('\n');
			float w = lines.Max(l => l.Length) * 8f, h = lines.Length * 16f;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - h, w, h);
		}
	}
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

	public class GUITexture : GUIElement
	{
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
		public RectOffset border { get; set; } = new RectOffset();
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			Rect r = pixelInset;
			return new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height);
		}
	}

	// ---------------------------------------------------------------- coroutines and yields

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal IEnumerator m_Routine;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame;
		internal float m_WaitUntil;
		internal bool m_Done;
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	// ---------------------------------------------------------------- static services

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; internal set; }
		public static float maximumDeltaTime { get; set; } = 0.3333f;
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - Engine.s_LevelLoadTime; } }
		public static int captureFramerate { get; set; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Engine.Output(LogType.Log, message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Output(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Output(LogType.Error, message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Engine.Output(LogType.Exception, exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		public static void Break() { }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static string dataPath { get; set; } = ".";
		public static string persistentDataPath { get { return dataPath; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Engine.SceneNames.Count; } }
		public static bool isLoadingLevel { get { return Engine.s_PendingLoads.Count > 0; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string unityVersion { get { return "4.6.0f3"; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevel(int index) { LoadLevel(Engine.SceneNames[index]); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName, false); }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.SceneNames[index]); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Engine.RequestLoad(levelName, true); }
		public static void Quit() { Engine.Quit(); }
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Debug.Log("Application.OpenURL: " + url); }
		public static void CancelQuit() { }
		public static void ExternalCall(string functionName, params object[] args) { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadResource(path, null); }
		public static Object Load(string path, Type systemTypeInstance) { return Engine.LoadResource(path, systemTypeInstance); }
		public static T Load<T>(string path) where T : Object { return Engine.LoadResource(path, typeof(T)) as T; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
		public static void UnloadAsset(Object assetToUnload) { }
	}

	/// <summary>A bundle of prefabs that the player builds for a name; mainAsset is the first.</summary>
	public class AssetBundle : Object
	{
		public Object mainAsset { get; set; }
		public readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public bool m_Unloaded;
		public Object Load(string name) { return assets.TryGetValue(name, out Object o) ? o : null; }
		public Object Load(string name, Type type) { Object o = Load(name); return type.IsInstanceOfType(o) ? o : null; }
		public bool Contains(string name) { return assets.ContainsKey(name); }
		public Object[] LoadAll() { return assets.Values.ToArray(); }
		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Unloaded = true;
			Engine.UnloadedBundles.Add(name);
		}
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data
		{
			get
			{
				return System.Text.Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
			}
		}
	}

	/// <summary>
	/// A web request: http(s) goes over the network (hosts may be pointed elsewhere through HostMap, a setting
	/// of the player); file:// and plain paths read files; "NAME.assetbundle" asks the player for bundle NAME.
	/// </summary>
	public sealed class WWW : IDisposable
	{
		public static readonly Dictionary<string, string> HostMap = new Dictionary<string, string>();
		static readonly List<WWW> s_InFlight = new List<WWW>();
		static readonly System.Net.Http.HttpClient s_Client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		System.Threading.Tasks.Task<(string error, byte[] bytes)> m_Task;
		string m_Error;
		byte[] m_Bytes;
		bool m_Done;
		AssetBundle m_Bundle;

		public string url { get; private set; }

		public WWW(string url) : this(url, (byte[])null) { }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public WWW(string url, WWWForm form) : this(url, form.data) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			if (url.StartsWith("http://") || url.StartsWith("https://"))
			{
				Uri uri = new Uri(url);
				string target = url;
				if (HostMap.TryGetValue(uri.Host, out string mapped)) target = uri.Scheme + "://" + mapped + uri.PathAndQuery;
				m_Task = Fetch(target, postData);
				lock (s_InFlight) s_InFlight.Add(this);
				return;
			}
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (path.EndsWith(".assetbundle"))
			{
				string bundleName = System.IO.Path.GetFileNameWithoutExtension(path);
				m_Bundle = Engine.LoadBundle(bundleName);
				if (m_Bundle == null) m_Error = "Couldn't open file " + path;
				else m_Bytes = new byte[0];
			}
			else
			{
				try { m_Bytes = System.IO.File.ReadAllBytes(path); }
				catch (Exception e) { m_Error = "Couldn't open file " + path + ": " + e.Message; }
			}
			m_Done = true;
		}

		static async System.Threading.Tasks.Task<(string, byte[])> Fetch(string url, byte[] postData)
		{
			try
			{
				System.Net.Http.HttpResponseMessage response;
				if (postData == null) response = await s_Client.GetAsync(url);
				else
				{
					var content = new System.Net.Http.ByteArrayContent(postData);
					content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
					response = await s_Client.PostAsync(url, content);
				}
				byte[] bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) return ((int)response.StatusCode + " " + response.ReasonPhrase, bytes);
				return (null, bytes);
			}
			catch (Exception e) { return (e.GetBaseException().Message, new byte[0]); }
		}

		void Settle()
		{
			if (m_Done || m_Task == null || !m_Task.IsCompleted) return;
			(m_Error, m_Bytes) = m_Task.Result;
			m_Done = true;
		}

		public bool isDone { get { Settle(); return m_Done; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { Settle(); return m_Error; } }
		public byte[] bytes { get { Settle(); return m_Bytes ?? new byte[0]; } }
		public string text { get { Settle(); return m_Bytes == null ? "" : System.Text.Encoding.UTF8.GetString(m_Bytes); } }
		public AssetBundle assetBundle { get { Settle(); return m_Bundle; } }
		public Texture2D texture { get { return new Texture2D(64, 64); } }
		public void Dispose() { }
		/// <summary>Blocks until the requests in flight are done, so that simulated time doesn't outrun the network.</summary>
		internal static void WaitInFlight(int milliseconds)
		{
			List<WWW> pending;
			lock (s_InFlight) { pending = s_InFlight.ToList(); s_InFlight.Clear(); }
			foreach (WWW w in pending) w.m_Task.Wait(milliseconds);
		}
	}

	// ---------------------------------------------------------------- the engine's loop

	/// <summary>The frame loop, the scene's object list and the hooks the player fills.</summary>
	public static class Engine
	{
		/// <summary>Builds the named scene's objects; false for an unknown scene.</summary>
		public static Func<string, bool> SceneBuilder;
		/// <summary>Gives the asset of a Resources path (a prefab built as an asset), or null.</summary>
		public static Func<string, Object> ResourceLoader;
		/// <summary>Gives the asset bundle of a name, or null.</summary>
		public static Func<string, AssetBundle> BundleLoader;
		public static Action<LogType, string> LogHandler = (type, text) => Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
		public static readonly List<string> SceneNames = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> UnloadedBundles = new List<string>();
		public static bool QuitRequested;
		/// <summary>While set, new GameObjects are assets (prefabs): not in the scene, no life cycle.</summary>
		public static bool BuildingAssets;

		internal static float s_LevelLoadTime;
		internal static readonly List<(string name, bool additive, AsyncOperation op)> s_PendingLoads = new List<(string, bool, AsyncOperation)>();

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
		static List<MonoBehaviour> s_DeferredAwake;
		static float s_FixedAccumulator;

		class Invocation { public MonoBehaviour owner; public string method; public float time; public float repeat; }

		public static void Output(LogType type, object message) { LogHandler?.Invoke(type, message == null ? "Null" : message.ToString()); }

		// ------------------------------------------------ registry

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		public static IEnumerable<GameObject> LiveObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToList(); }
		internal static bool IsLive(Behaviour b) { return b.m_Enabled && !b.m_Destroyed && b.m_GameObject != null && !b.m_GameObject.m_IsAsset && b.m_GameObject.activeInHierarchy; }

		internal static List<GameObject> Tree(GameObject root)
		{
			var list = new List<GameObject>();
			void Walk(Transform t) { if (t.m_Destroyed) return; list.Add(t.gameObject); foreach (Transform c in t.m_Children.ToList()) Walk(c); }
			Walk(root.transform);
			return list;
		}

		internal static Component[] Typed(IEnumerable<Component> items, Type type)
		{
			List<Component> list = items.ToList();
			Array result = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) result.SetValue(list[i], i);
			return (Component[])result;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return LiveObjects().Where(g => g.activeInHierarchy);
			return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToList();
		}

		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				if (cut < 0) return LiveObjects().FirstOrDefault(g => g.transform.parent == null && g.name == path && g.activeInHierarchy);
				string first = path.Substring(0, cut);
				foreach (GameObject root in LiveObjects().Where(g => g.transform.parent == null && g.name == first))
				{
					Transform t = root.transform.Find(path.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();
		public static Type FindType(string name)
		{
			if (s_TypeCache.TryGetValue(name, out Type cached)) return cached;
			Type found = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				found = types.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				if (found != null) break;
			}
			return s_TypeCache[name] = found;
		}

		// ------------------------------------------------ reflection helpers

		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return s_Methods[(type, name)] = m;
		}

		/// <summary>Calls a message method: with the value when it takes one; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				object v = value;
				if (v != null && !p.IsInstanceOfType(v) && v is IConvertible && typeof(IConvertible).IsAssignableFrom(p)) v = Convert.ChangeType(v, p, System.Globalization.CultureInfo.InvariantCulture);
				if (v == null && p.IsValueType) v = Activator.CreateInstance(p);
				args = new[] { v };
			}
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			if (result is IEnumerator routine) StartCoroutine(b, routine, null);
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_Components.ToList())
				if (c is MonoBehaviour b && !b.m_Destroyed) any |= Call(b, name, value);
			return any;
		}

		// ------------------------------------------------ components and life cycle

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null) { Debug.LogError("AddComponent: unknown type"); return null; }
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb && !go.m_IsAsset && go.activeInHierarchy) Wake(mb);
			else if (!(c is MonoBehaviour) && !go.m_IsAsset && go.activeInHierarchy) AwakeBuiltin(c);
			return c;
		}

		/// <summary>The engine's own components start on Awake (playOnAwake, playAutomatically).</summary>
		static void AwakeBuiltin(Component c)
		{
			MethodInfo m = FindMethod(c.GetType(), "Awake");
			if (m != null && m.GetParameters().Length == 0) m.Invoke(c, null);
		}

		static void Wake(MonoBehaviour b)
		{
			if (s_DeferredAwake != null) { s_DeferredAwake.Add(b); return; }
			if (b.m_Awoken || b.m_Destroyed) return;
			b.m_Awoken = true;
			Call(b, "Awake", null);
			if (b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		/// <summary>Runs the scene building in one step: Awake and OnEnable come after all objects exist.</summary>
		public static void BuildScene(Action build)
		{
			var outer = s_DeferredAwake;
			s_DeferredAwake = new List<MonoBehaviour>();
			List<MonoBehaviour> queued;
			try { build(); }
			finally { queued = s_DeferredAwake; s_DeferredAwake = outer; }
			foreach (MonoBehaviour b in queued)
				if (!b.m_Destroyed && b.gameObject.activeInHierarchy) Wake(b);
		}

		internal static void ActivationChanged(List<GameObject> tree, List<bool> before)
		{
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject g = tree[i];
				if (g.m_IsAsset) continue;
				bool now = g.activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in g.m_Components.ToList())
				{
					if (!(c is MonoBehaviour b) || b.m_Destroyed) continue;
					if (now)
					{
						if (!b.m_Awoken) Wake(b);
						else if (b.m_Enabled) Call(b, "OnEnable", null);
					}
					else
					{
						if (b.m_Awoken && b.m_Enabled) Call(b, "OnDisable", null);
						StopCoroutines(b, (string)null);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool wasOn)
		{
			if (!(b is MonoBehaviour mb)) return;
			bool on = IsLive(b);
			if (on == wasOn) return;
			if (on) { if (!mb.m_Awoken) Wake(mb); else Call(mb, "OnEnable", null); }
			else if (mb.m_Awoken) Call(mb, "OnDisable", null);
		}

		// ------------------------------------------------ destroy

		internal static void ScheduleDestroy(Object obj, float t) { s_Destroys.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = Tree(go);
				foreach (GameObject g in tree)
				{
					bool live = !g.m_IsAsset && g.activeInHierarchy;
					foreach (Component c in g.m_Components.ToList())
						if (c is MonoBehaviour b && b.m_Awoken)
						{
							if (live && b.m_Enabled) Call(b, "OnDisable", null);
							Call(b, "OnDestroy", null);
						}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
					g.m_Destroyed = true;
				}
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				s_Objects.RemoveAll(g => g.m_Destroyed);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.m_Awoken)
				{
					if (IsLive(b)) Call(b, "OnDisable", null);
					Call(b, "OnDestroy", null);
				}
				c.m_Destroyed = true;
				c.m_GameObject?.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		// ------------------------------------------------ instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceRoot == null)
			{
				Object copy = (Object)MemberwiseCloneOf(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> tree = Tree(sourceRoot);
			var added = new List<GameObject>();
			bool saved = BuildingAssets;
			BuildingAssets = true; // created quietly, registered after the copy
			try
			{
				foreach (GameObject g in tree)
				{
					var ng = new GameObject(g.name) { tag = g.tag, layer = g.layer, isStatic = g.isStatic };
					ng.m_ActiveSelf = g.m_ActiveSelf;
					ng.m_IsAsset = false;
					map[g] = ng; map[g.transform] = ng.transform;
					added.Add(ng);
					foreach (Component c in g.m_Components)
					{
						if (c is Transform || c.m_Destroyed) continue;
						Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
						nc.m_GameObject = ng;
						ng.m_Components.Add(nc);
						map[c] = nc;
					}
				}
			}
			finally { BuildingAssets = saved; }
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject g = tree[i], ng = added[i];
				ng.transform.localPosition = g.transform.localPosition;
				ng.transform.localRotation = g.transform.localRotation;
				ng.transform.localScale = g.transform.localScale;
				if (i > 0) { Transform p = (Transform)map[g.transform.parent]; ng.transform.m_Parent = p; p.m_Children.Add(ng.transform); }
				foreach (Component c in g.m_Components)
				{
					if (c is Transform || c.m_Destroyed) continue;
					CopyFields(c, (Component)map[c], map);
				}
			}
			GameObject root = added[0];
			root.name = sourceRoot.name + "(Clone)";
			if (position.HasValue) root.transform.localPosition = position.Value;
			if (rotation.HasValue) root.transform.localRotation = rotation.Value;
			if (!position.HasValue && !sourceRoot.m_IsAsset && sourceRoot.transform.parent != null)
			{
				root.transform.localPosition = sourceRoot.transform.position;
				root.transform.localRotation = sourceRoot.transform.rotation;
			}
			foreach (GameObject g in added) Register(g);
			foreach (GameObject g in added)
				if (g.activeInHierarchy)
					foreach (Component c in g.m_Components.ToList()) if (c is MonoBehaviour b) Wake(b); else AwakeBuiltin(c);
			return original is GameObject ? root : (Object)map[original];
		}

		static object MemberwiseCloneOf(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && f.FieldType.IsValueType) continue;
					bool serialized = engineType || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
						|| ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized);
					if (!serialized) continue;
					if (f.Name == "m_Awoken" || f.Name == "m_Started") continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is Array pa) return pa.Clone();
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			return v;
		}

		// ------------------------------------------------ coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_MethodName = methodName, m_Routine = routine };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in s_Coroutines) if (c.m_Owner == (object)owner && (methodName == null || c.m_MethodName == methodName)) c.m_Done = true;
		}
		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines) if (c.m_Owner == (object)owner && c.m_Routine == routine) c.m_Done = true;
		}

		static void Advance(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { c.m_Done = true; Debug.LogException(e); return; }
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) c.m_Done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				c.m_Wait = y;
				c.m_WaitFrame = Time.frameCount;
				if (y is WaitForSeconds w) c.m_WaitUntil = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, string phase)
		{
			switch (c.m_Wait)
			{
				case WaitForFixedUpdate _: return phase == "fixed";
				case WaitForEndOfFrame _: return phase == "end";
				case WaitForSeconds _: return phase == "update" && Time.time >= c.m_WaitUntil;
				case Coroutine other: return phase == "update" && other.m_Done;
				case WWW www: return phase == "update" && www.isDone;
				case AsyncOperation op: return phase == "update" && op.isDone;
				default: return phase == "update" && Time.frameCount > c.m_WaitFrame;
			}
		}

		static void RunCoroutines(string phase)
		{
			foreach (Coroutine c in s_Coroutines.ToList())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy) { c.m_Done = true; continue; }
				if (Ready(c, phase)) Advance(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		/// <summary>Waits for the web requests in flight (the player calls it before each frame).</summary>
		public static void WaitForRequests(int milliseconds) { WWW.WaitInFlight(milliseconds); }

		// ------------------------------------------------ invoke

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToList())
			{
				if (!s_Invokes.Contains(inv)) continue;
				if (inv.owner.m_Destroyed) { s_Invokes.Remove(inv); continue; }
				if (Time.time < inv.time || !inv.owner.gameObject.activeInHierarchy) continue;
				if (inv.repeat > 0) inv.time += inv.repeat; else s_Invokes.Remove(inv);
				Call(inv.owner, inv.method, null);
			}
		}

		// ------------------------------------------------ loading

		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			var op = new AsyncOperation();
			s_PendingLoads.Add((name, additive, op));
			return op;
		}

		/// <summary>Loads a scene now: all but DontDestroyOnLoad objects go (unless additive), the player builds it.</summary>
		public static void LoadScene(string name, bool additive = false)
		{
			if (!additive)
			{
				foreach (GameObject g in LiveObjects().Where(g => g.transform.parent == null && !g.m_DontDestroy)) DestroyNow(g);
				s_Invokes.RemoveAll(i => i.owner.m_Destroyed);
				s_Coroutines.RemoveAll(c => c.m_Owner.m_Destroyed);
			}
			bool known = false;
			BuildScene(() => known = SceneBuilder != null && SceneBuilder(name));
			if (!known) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (!additive)
			{
				Application.loadedLevelName = name;
				Application.loadedLevel = Math.Max(0, SceneNames.IndexOf(name));
				s_LevelLoadTime = Time.time;
				foreach (GameObject g in LiveObjects()) Send(g, "OnLevelWasLoaded", Application.loadedLevel);
			}
		}

		internal static Object LoadResource(string path, Type type)
		{
			if (!s_Resources.TryGetValue(path, out Object o))
			{
				bool saved = BuildingAssets;
				BuildingAssets = true;
				try { o = ResourceLoader?.Invoke(path); }
				finally { BuildingAssets = saved; }
				s_Resources[path] = o;
			}
			if (o != null && type != null && !type.IsInstanceOfType(o))
			{
				if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
				return null;
			}
			return o;
		}

		internal static AssetBundle LoadBundle(string name)
		{
			bool saved = BuildingAssets;
			BuildingAssets = true;
			try { return BundleLoader?.Invoke(name); }
			finally { BuildingAssets = saved; }
		}

		// Application.Quit ends the player after the current frame, which still runs to its end.
		static bool s_QuitPending;
		internal static void Quit() { s_QuitPending = true; }

		// ------------------------------------------------ the frame

		static List<MonoBehaviour> Behaviours()
		{
			return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<MonoBehaviour>()
				.Where(b => b.m_Enabled && !b.m_Destroyed).ToList();
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (IsLive(b) && FindMethod(b.GetType(), name) != null) Call(b, name, null);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.m_Started && b.m_Awoken && IsLive(b)) { b.m_Started = true; Call(b, "Start", null); }
		}

		/// <summary>Runs one frame of realDelta seconds: fixed steps, Update, coroutines, LateUpdate, OnGUI, destroys, loads.</summary>
		public static void Step(float realDelta)
		{
			Time.frameCount++;
			Time.realtimeSinceStartup += realDelta;
			Time.unscaledDeltaTime = realDelta;
			float delta = Math.Min(realDelta, Time.maximumDeltaTime) * Time.timeScale;
			Time.time += delta;
			Time.smoothDeltaTime = Time.smoothDeltaTime == 0 ? delta : Time.smoothDeltaTime * 0.8f + delta * 0.2f;
			Input.NextFrame(realDelta);

			RunStarts();
			s_FixedAccumulator += delta;
			while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				RunStarts(); // a script enabled in the last fixed step starts before its first FixedUpdate
				CallAll("FixedUpdate");
				Physics.Step();
				RunCoroutines("fixed");
			}
			Time.deltaTime = delta;
			RunStarts();
			CallAll("Update");
			RunInvokes();
			RunCoroutines("update");
			RunStarts(); // a script enabled during Update starts before its first LateUpdate
			CallAll("LateUpdate");
			Renderer.UpdateVisibility();
			var guis = new List<Action>();
			foreach (MonoBehaviour b in Behaviours())
			{
				MethodInfo m = FindMethod(b.GetType(), "OnGUI");
				if (m != null) guis.Add(() => { if (IsLive(b)) Call(b, "OnGUI", null); });
			}
			GUIDriver.RunFrame(guis);
			RunCoroutines("end");

			foreach (var d in s_Destroys.ToList())
				if (Time.time >= d.time || d.obj.m_Destroyed) { s_Destroys.Remove(d); if (!d.obj.m_Destroyed) DestroyNow(d.obj); }

			if (s_PendingLoads.Count > 0)
			{
				var loads = s_PendingLoads.ToList();
				s_PendingLoads.Clear();
				foreach (var (name, additive, op) in loads) { LoadScene(name, additive); op.m_Done = true; }
			}

			if (s_QuitPending)
			{
				s_QuitPending = false;
				foreach (GameObject g in LiveObjects()) Send(g, "OnApplicationQuit", null);
				QuitRequested = true;
			}
		}
	}
}
