// Stand-in for the Unity player loop. Not part of Unity's API: this is the host's side, what the
// example and the tests call in place of the Unity editor and player. Scenes and prefabs are made in
// the Unity editor and are not written here: the host hands in a builder for each scene and its prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Host {
	internal class Invocation { public MonoBehaviour owner; public string method; public double next; public float rate; }

	// The objects that the host builds for each scene, when Application.LoadLevel loads it.
	public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	internal static readonly List<GameObject> scene = new List<GameObject>();
	internal static readonly List<Object> toDestroy = new List<Object>();
	internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
	internal static readonly List<Invocation> invokes = new List<Invocation>();
	internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
	internal static double clock;
	internal static bool building;
	internal static string levelToLoad;
	static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	// A fresh engine: no objects, scenes or prefabs, and Unity's statics as at the start of a run.
	public static void Reset() {
		foreach (GameObject g in scene.ToArray()) Remove(g);
		scenes.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); resources.Clear();
		clock = 0; levelToLoad = null;
		Time.timeScale = 1; Time.deltaTime = 0;
		Application.loadedLevelName = ""; Application.platform = RuntimePlatform.WindowsPlayer;
		Application.openedURL = null; Application.quit = false;
		Screen.width = 480; Screen.height = 320;
		SystemInfo.supportsShadows = true; SystemInfo.graphicsDeviceVersion = "OpenGL 4.1"; SystemInfo.graphicsDeviceName = "GeForce";
		AudioListener.volume = 1; RenderSettings.fog = true; RenderSettings.skybox = null;
		PlayerPrefs.DeleteAll(); WWW.served.Clear(); Input.Clear();
		Unibiller.Reset(); UnityEngine.Advertisements.Advertisement.Reset(); PhoneAdControl.visible = false;
	}

	// Makes a GameObject, with its children, a prefab: out of the scene, loaded by Resources.Load(path).
	public static GameObject Prefab(string path, GameObject prefab) {
		foreach (Transform t in prefab.GetComponentsInChildren(typeof(Transform))) { t.gameObject.inScene = false; scene.Remove(t.gameObject); }
		if (path != null) resources[path] = prefab;
		return prefab;
	}

	// Loads a scene now, as at the end of a frame.
	public static void Load(string name) { Application.LoadLevel(name); EndOfFrame(); }

	// One frame of the given length in seconds, scaled by Time.timeScale.
	public static void Frame(float seconds = 0.02f) {
		Awake(null);
		Time.deltaTime = seconds * Time.timeScale;
		clock += Time.deltaTime;
		foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
			if (!Enabled(b)) continue;
			b.started = true;
			Call(b, "Start");
		}
		if (Time.timeScale > 0) Send("FixedUpdate");
		Send("Update");
		foreach (Coroutine co in coroutines.ToArray()) {
			if (!co.owner || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
			else if (co.Ready()) { co.Step(); if (co.done) coroutines.Remove(co); }
		}
		foreach (Invocation i in invokes.ToArray())
			while (invokes.Contains(i) && i.owner && i.owner.gameObject.activeInHierarchy && i.next <= clock + 1e-4) {
				if (i.rate < 0) invokes.Remove(i); else i.next += i.rate;
				Call(i.owner, i.method);
			}
		invokes.RemoveAll(i => !i.owner);
		Send("LateUpdate");
		GUI.EndScrollView();
		Send("OnGUI");
		EndOfFrame();
	}

	// Frames of the given length until the seconds have passed.
	public static void Run(float seconds, float frame = 0.02f) {
		for (float t = 0; t < seconds - 1e-4f; t += frame) Frame(frame);
	}

	static void EndOfFrame() {
		foreach (Object o in toDestroy.ToArray()) {
			if (o is GameObject) Remove((GameObject) o);
			else { var c = (Component) o; c.gameObject.components.Remove(c); c.destroyed = true; }
		}
		toDestroy.Clear();
		Input.EndOfFrame();
		if (levelToLoad == null) return;
		string name = levelToLoad;
		levelToLoad = null;
		foreach (GameObject g in scene.ToArray()) if (g.transform.parent == null && !g.keep) Remove(g);
		Application.loadedLevelName = name;
		building = true;
		Action build;
		if (scenes.TryGetValue(name, out build)) build();
		building = false;
		Awake(null);
		foreach (MonoBehaviour b in Behaviours()) Call(b, "OnLevelWasLoaded");
	}

	static void Remove(GameObject g) {
		foreach (Transform t in g.transform.children.ToArray()) Remove(t.gameObject);
		if (g.transform.parent != null) g.transform.SetParent(null);
		scene.Remove(g);
		g.destroyed = true;
		foreach (Component c in g.components) c.destroyed = true;
	}

	internal static IEnumerable<GameObject> Active() { return scene.Where(g => g.activeInHierarchy).ToArray(); }

	static IEnumerable<MonoBehaviour> Behaviours() { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

	static bool Enabled(MonoBehaviour b) { return b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy && !b.destroyed; }

	static void Send(string message) {
		foreach (MonoBehaviour b in Behaviours()) if (b.started && Enabled(b)) Call(b, message);
	}

	// Awake for the scene's components that have not had it, on active objects (one object's tree, or all).
	internal static void Awake(GameObject root) {
		IEnumerable<GameObject> objects = root == null ? scene.ToArray() : root.GetComponentsInChildren(typeof(Transform)).Select(t => t.gameObject);
		foreach (GameObject g in objects.Where(g => g.inScene && g.activeInHierarchy).ToArray())
			foreach (Component c in g.components.ToArray())
				if (!c.awoken) { c.awoken = true; if (c is MonoBehaviour) Call(c, "Awake"); }
	}

	// Calls a script's method by name, with no argument or with the one given.
	internal static void Call(Component target, string name, object arg = null) {
		string key = target.GetType().FullName + "." + name;
		MethodInfo m;
		if (!methods.TryGetValue(key, out m))
			methods[key] = m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
		if (m == null) return;
		try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}
}
}
