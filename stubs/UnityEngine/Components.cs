// Stand-in for Unity 4's built-in components and assets (GUI elements, audio, animation, physics
// bodies, colliders, renderers): plain data that the scripts set and read. Nothing is drawn, heard or
// simulated: the host plays the physics engine (it sets wheel rpm and body velocity, and calls
// OnCollisionEnter / OnTriggerStay / OnTriggerExit with SendMessage).
using System.Linq;

namespace UnityEngine {

public class Texture : Object { }
public class Texture2D : Texture { }
public class Material : Object { public Color color = Color.white; }
public class AudioClip : Object { }

public class GUIText : Behaviour {
	public string text = "";
	public int fontSize;
}

public class GUITexture : Behaviour {
	public Texture texture;
	public Color color = Color.gray;
	public Rect pixelInset;

	// The texture's rect on screen: transform.position in viewport units plus pixelInset.
	public Rect GetScreenRect() {
		Vector3 p = transform.position;
		return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}
	public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
}

public class AudioSource : Behaviour {
	public float pitch = 1;
	public bool isPlaying;
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
	public void PlayOneShot(AudioClip clip) { }
}

public class Animation : Behaviour {
	string playing;
	public void Play(string animation) { playing = animation; }
	public void Stop() { playing = null; }
	public bool IsPlaying(string name) { return playing == name; }
}

public class Terrain : Behaviour { }
public class Renderer : Component { public Material material; }

public class Rigidbody : Component {
	public Vector3 centerOfMass;
	public Vector3 velocity;
}

public enum ConfigurableJointMotion { Locked, Free }
public class ConfigurableJoint : Component {
	public Rigidbody connectedBody;
	public ConfigurableJointMotion zMotion;
}

public class Collider : Component { public bool enabled = true; }

// An axis-aligned box around the object's position (the host places it); rays see it.
public class BoxCollider : Collider {
	public Vector3 center;
	public Vector3 size = new Vector3(1, 1, 1);
}

public struct WheelHit {
	public Vector3 point;
	public float sidewaysSlip;
}

public class WheelCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f;
	public float suspensionDistance = 0.1f;
	public float motorTorque, brakeTorque, steerAngle;
	public float rpm;            // set by the host, as the physics engine would
	public WheelHit groundHit;   // set by the host, as the physics engine would
	public bool GetGroundHit(out WheelHit hit) { hit = groundHit; return true; }
}

public struct ContactPoint { public Vector3 point; }

public class Collision {
	public Collider collider;
	public ContactPoint[] contacts;
}

public struct RaycastHit {
	public Vector3 point;
	public float distance;
	public Transform transform;
	public Collider collider;
}

public static class Physics {
	// The nearest active box collider that the ray enters within the distance (a ray that starts
	// inside a box does not see it, as in Unity).
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
		hitInfo = new RaycastHit { distance = float.MaxValue };
		Vector3 d = direction.normalized;
		foreach (BoxCollider box in Host.Active().SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled)) {
			Vector3 c = box.transform.position + box.center, half = box.size * 0.5f;
			float near = float.MinValue, far = float.MaxValue;
			bool inside = true, miss = false;
			for (int i = 0; i < 3; i++) {
				float o = origin[i] - c[i], h = half[i];
				if (System.Math.Abs(o) > h) inside = false;
				if (d[i] == 0) { if (System.Math.Abs(o) > h) miss = true; continue; }
				float t1 = (-h - o) / d[i], t2 = (h - o) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			if (inside || miss || near > far || near < 0 || near > maxDistance || near >= hitInfo.distance) continue;
			hitInfo = new RaycastHit { point = origin + d * near, distance = near, transform = box.transform, collider = box };
		}
		return hitInfo.collider != null;
	}
}
}
