// Stand-in for Unity 4's engine services: input, application, screen, time, player prefs,
// resources, GUI, downloads, coroutines. The host (example or test) sets what the player does and
// what the device is, and reads what the scripts asked for (openedURL, quit).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public enum KeyCode { E, P, Q, S, W, Escape, Joystick1Button15 }
public enum TouchPhase { Began, Stationary, Ended }
public enum RuntimePlatform { WindowsPlayer, Android, IPhonePlayer, WP8Player }

public struct Touch {
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
	static readonly bool[] buttonHeld = new bool[3], buttonDown = new bool[3], buttonUp = new bool[3];
	public static Vector3 mousePosition;
	public static Touch[] touches = new Touch[0];
	public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	public static bool GetKey(KeyCode key) { return held.Contains(key); }
	public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	public static bool GetMouseButton(int button) { return buttonHeld[button]; }
	public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
	public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }
	/// <summary>
	/// An axis the host did not set gives 0 here, unlike Unity, which throws for an axis not set up
	/// in the input manager.
	/// </summary>
	public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }

	// Host: a key goes down (held until KeyUp), the mouse goes down at a screen point or up.
	public static void KeyDown(KeyCode key) { held.Add(key); down.Add(key); }
	public static void KeyUp(KeyCode key) { held.Remove(key); }
	public static void MouseDown(float x, float y) { mousePosition = new Vector3(x, y, 0); buttonHeld[0] = buttonDown[0] = true; }
	public static void MouseUp() { buttonHeld[0] = false; buttonUp[0] = true; }

	internal static void EndOfFrame() { down.Clear(); System.Array.Clear(buttonDown, 0, 3); System.Array.Clear(buttonUp, 0, 3); }
	internal static void Clear() { EndOfFrame(); held.Clear(); System.Array.Clear(buttonHeld, 0, 3); axes.Clear(); touches = new Touch[0]; mousePosition = new Vector3(); }
}

public static class Application {
	public static string loadedLevelName = "";
	public static RuntimePlatform platform;
	/// <summary>
	/// Always false here; Unity gives true when the game runs in the editor.
	/// </summary>
	public static bool isEditor { get { return false; } }
	public static string openedURL;   // read by the host: the last URL that the game opened
	public static bool quit;          // read by the host: the game asked to quit

	// At the end of the frame the scene goes, but for the objects kept by DontDestroyOnLoad.
	public static void LoadLevel(string name) { Host.levelToLoad = name; }
	public static void OpenURL(string url) { openedURL = url; }
	public static void Quit() { quit = true; }
}

public static class Screen { public static int width = 480, height = 320; }

public static class SystemInfo {
	public static bool supportsShadows;
	public static string graphicsDeviceVersion = "", graphicsDeviceName = "";
}

public static class Time {
	public static float timeScale = 1;
	public static float deltaTime;
}

public static class AudioListener { public static float volume = 1; }

public static class RenderSettings {
	public static bool fog;
	public static Material skybox;
}

// In memory, for the run.
public static class PlayerPrefs {
	static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
	public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string) v : ""; }
	public static void SetString(string key, string value) { prefs[key] = value; }
	public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int) v : 0; }
	public static void SetInt(string key, int value) { prefs[key] = value; }
	public static bool HasKey(string key) { return prefs.ContainsKey(key); }
	/// <summary>
	/// Does nothing here; Unity writes the prefs to disk on Save.
	/// </summary>
	public static void Save() { }
	public static void DeleteAll() { prefs.Clear(); }
}

public static class Resources {
	// A prefab that the host handed in for the path, else the art under Assets/Resources
	// (blank placeholders): a .mat file as a Material, any other as a Texture2D, named after it.
	public static Object Load(string path) {
		Object found;
		if (Host.resources.TryGetValue(path, out found)) return found;
		string folder = Path.Combine(System.AppContext.BaseDirectory, "Assets", "Resources");
		string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
		if (file == null) return null;
		found = file.EndsWith(".mat") ? (Object) new Material { name = path } : new Texture2D { name = path };
		return Host.resources[path] = found;
	}
}

// Nothing is drawn. A button is pressed when the mouse went down inside it this frame.
public static class GUI {
	internal static Rect? scrollView;   // the open scroll view's rect on screen
	static Vector2 offset;              // where the view's contents start on screen
	public static Matrix4x4 matrix;
	public static Color color;

	public static void DrawTexture(Rect position, Texture image) { }
	/// <summary>
	/// Unity returns true when the mouse is released over the button; here it is on the press.
	/// </summary>
	public static bool Button(Rect position, Texture image) {
		var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		position.x += offset.x;
		position.y += offset.y;
		return Input.GetMouseButtonDown(0) && position.Contains(mouse) && (scrollView == null || scrollView.Value.Contains(mouse));
	}
	// The view's contents start at the scroll view's corner less the scroll position, clipped to it.
	public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
		scrollView = position;
		offset = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
		return scrollPosition;
	}
	public static void EndScrollView() { scrollView = null; offset = Vector2.zero; }
}

public static class GUIUtility { public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { } }

public static class Debug { public static void DrawRay(Vector3 start, Vector3 dir, Color color) { } }

// A download: it answers what the host served for the URL (text or a texture), else it ends as a
// failed download with empty text. No run reaches the network.
public class WWW {
	public static readonly Dictionary<string, object> served = new Dictionary<string, object>();
	public readonly string text = "";
	public readonly Texture2D texture;
	public WWW(string url) {
		object answer;
		served.TryGetValue(url, out answer);
		text = answer as string ?? "";
		texture = answer as Texture2D;
	}
	/// <summary>
	/// Always done here; a Unity download is done only once it has been fetched.
	/// </summary>
	public bool isDone { get { return true; } }
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Coroutine {
	internal IEnumerator routine;
	internal MonoBehaviour owner;
	internal bool done;
	double until;
	internal void Step() {
		done = !routine.MoveNext();
		if (!done && routine.Current is WaitForSeconds) until = Host.clock + ((WaitForSeconds) routine.Current).seconds;
	}
	internal bool Ready() {
		object wait = routine.Current;
		if (wait is WaitForSeconds) return Host.clock + 1e-4 >= until;
		if (wait is Coroutine) return ((Coroutine) wait).done;
		return !(wait is WWW) || ((WWW) wait).isDone;
	}
}

public class ExecuteInEditMode : System.Attribute { }
public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }
}
