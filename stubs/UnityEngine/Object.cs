// Stand-in for Unity 4's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's scripts use, plus the few that
// the host (the example or a test, playing the Unity editor) needs to build a scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	internal bool destroyed;
	string objectName;
	public virtual string name { get { return objectName; } set { objectName = value; } }
	/// <summary>
	/// Gives the bare name, whereas Unity's ToString adds the type in parentheses, as in "Truck
	/// (UnityEngine.GameObject)".
	/// </summary>
	public override string ToString() { return name; }

	static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
	public static implicit operator bool(Object o) { return !IsNull(o); }
	public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b)); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject clone = (GameObject) Instantiate(original);
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		return clone;
	}

	// A copy of the GameObject with its children and components; references inside the copy
	// point at the copies, as in Unity. The copy comes into the scene and is awoken at once.
	public static Object Instantiate(Object original) {
		var map = new Dictionary<Object, Object>();
		// A component argument throws InvalidCastException here, whereas Unity clones that
		// component's GameObject and returns the copied component.
		GameObject clone = CloneTree((GameObject) original, null, map);
		clone.name = original.name + "(Clone)";
		foreach (var pair in map)
			if (pair.Value is Component && !(pair.Value is Transform))
				for (System.Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Every instance field is copied, private or not, whereas Unity copies
						// only serialized fields and leaves the rest at their defaults.
						object v = f.GetValue(pair.Key);
						Object mapped;
						if (v is Object && map.TryGetValue((Object) v, out mapped)) v = mapped;
						else if (v is System.Array) v = ((System.Array) v).Clone();
						f.SetValue(pair.Value, v);
					}
		Host.Awake(clone);
		return clone;
	}

	static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
		var copy = new GameObject(source.name) { tag = source.tag };
		copy.activeSelf = source.activeSelf;
		map[source] = copy;
		map[source.transform] = copy.transform;
		copy.transform.SetParent(parent);
		copy.transform.localPosition = source.transform.localPosition;
		copy.transform.localRotation = source.transform.localRotation;
		copy.transform.localScale = source.transform.localScale;
		foreach (Component c in source.components.Skip(1)) {
			var n = (Component) System.Activator.CreateInstance(c.GetType(), true);
			n.gameObject = copy;
			copy.components.Add(n);
			map[c] = n;
		}
		foreach (Transform child in source.transform.children.ToArray())
			CloneTree(child.gameObject, copy.transform, map);
		return copy;
	}

	// Destroyed at the end of the frame.
	public static void Destroy(Object obj) { if (obj) Host.toDestroy.Add(obj); }

	public static void DontDestroyOnLoad(Object target) {
		GameObject go = target as GameObject ?? ((Component) target).gameObject;
		go.transform.root.gameObject.keep = true;
	}

	public static Object FindObjectOfType(System.Type type) {
		return Host.Active().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}
}

public class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	internal bool keep, inScene;
	/// <summary>
	/// Any string is taken as a tag here, whereas Unity throws for a tag not defined in the tag
	/// manager.
	/// </summary>
	public string tag = "Untagged";
	public bool activeSelf = true;

	// A new GameObject is in the scene (the host moves prefabs out with Host.Prefab).
	public GameObject(string name) {
		this.name = name;
		components.Add(new Transform { gameObject = this });
		inScene = true;
		Host.scene.Add(this);
	}

	public Transform transform { get { return (Transform) components[0]; } }
	public GameObject gameObject { get { return this; } }
	public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public void SetActive(bool value) {
		activeSelf = value;
		// Only Awake runs here, whereas Unity also sends OnEnable on activation and OnDisable on
		// deactivation.
		if (value && inScene && !Host.building) Host.Awake(this);
	}

	public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

	// Unity's serializer gives a new component's public strings "" and its public arrays no elements.
	public Component AddComponent(System.Type type) {
		var c = (Component) System.Activator.CreateInstance(type, true);
		c.gameObject = this;
		foreach (FieldInfo f in type.GetFields())
			if (f.GetValue(c) == null && !f.IsStatic) {
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
		// Awake is not run here, and the host's Awake pass reaches the component later, whereas
		// Unity runs Awake inside AddComponent on an active object.
		components.Add(c);
		return c;
	}

	public Component GetComponent(System.Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
	public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
	public T GetComponent<T>() where T : Component { return (T) GetComponent(typeof(T)); }

	// The object's own components first, then its active children's.
	public Component[] GetComponentsInChildren(System.Type type) {
		var found = components.Where(type.IsInstanceOfType).ToList();
		foreach (Transform child in transform.children)
			if (child.gameObject.activeInHierarchy) found.AddRange(child.gameObject.GetComponentsInChildren(type));
		return found.ToArray();
	}

	public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	public GUIText guiText { get { return GetComponent<GUIText>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }

	// Calls the named method, with or without the value, on every script of the object.
	public void SendMessage(string methodName, object value = null) {
		if (!activeInHierarchy) return;
		// A method that no script has is skipped silently, whereas Unity's default options log a
		// no-receiver error.
		foreach (Component c in components.ToArray())
			if (c is MonoBehaviour) Host.Call(c, methodName, value);
	}

	// By name, or by path from an object ("Truck/EngancheCamion"); active objects only.
	public static GameObject Find(string name) {
		string[] path = name.Trim('/').Split('/');
		foreach (GameObject g in Host.Active().Where(g => g.name == path[0]).ToArray()) {
			Transform t = g.transform;
			for (int i = 1; t != null && i < path.Length; i++)
				t = t.children.FirstOrDefault(c => c.name == path[i] && c.gameObject.activeInHierarchy);
			if (t != null) return t.gameObject;
		}
		return null;
	}

	/// <summary>
	/// An undefined tag gives null here, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }
	public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
}

public class Component : Object {
	internal bool awoken, started;
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }
	public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	public GUIText guiText { get { return gameObject.guiText; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public Animation animation { get { return gameObject.animation; } }
}

public class Behaviour : Component {
	/// <summary>
	/// A plain field here, so setting it sends no OnEnable or OnDisable, unlike Unity's property.
	/// </summary>
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	public static void print(object message) { System.Console.WriteLine(message); }

	// Runs up to its first yield now; the host goes on with it each frame.
	public Coroutine StartCoroutine(IEnumerator routine) {
		var co = new Coroutine { routine = routine, owner = this };
		co.Step();
		if (!co.done) Host.coroutines.Add(co);
		return co;
	}

	public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) {
		Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, next = Host.clock + time, rate = repeatRate });
	}
	public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == (object) this); }
	public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == (object) this && i.method == methodName); }
}

public class Transform : Component {
	Transform parentTransform;
	internal readonly List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);

	internal void SetParent(Transform p) {
		if (parentTransform != null) parentTransform.children.Remove(this);
		parentTransform = p;
		if (p != null) p.children.Add(this);
	}

	// Setting the parent keeps the world position and rotation, as in Unity.
	public Transform parent {
		get { return parentTransform; }
		set { Vector3 p = position; Quaternion r = rotation; SetParent(value); position = p; rotation = r; }
	}
	public Transform root { get { return parentTransform != null ? parentTransform.root : this; } }
	Vector3 lossyScale { get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; } }

	public Vector3 position {
		get { return parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition; }
		set {
			if (parentTransform == null) { localPosition = value; return; }
			Vector3 l = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), s = parentTransform.lossyScale;
			localPosition = new Vector3(s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
		}
	}
	public Quaternion rotation {
		get { return parentTransform != null ? parentTransform.rotation * localRotation : localRotation; }
		set { localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
	}
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
	public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

	public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
	public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
	public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
	public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

	// Forward (z) towards the target, up kept towards the world's up.
	public void LookAt(Transform target) {
		Vector3 d = target.position - position;
		float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
		rotation = Quaternion.Euler(-System.MathF.Atan2(d.y, flat) * Mathf.Rad2Deg, System.MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
	}
}
}
