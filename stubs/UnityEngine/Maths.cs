// Stand-in for Unity 4's maths types (Vector2/3/4, Quaternion, Mathf, Rect, Color, Matrix4x4,
// Random): the members that the game's scripts use, with Unity's conventions (left-handed, y up,
// degrees, Euler angles applied z, then x, then y).
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public static float Angle(Vector2 from, Vector2 to) {
		double m = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
		return m == 0 ? 0 : (float) (Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / m, -1, 1)) * 180 / Math.PI);
	}
	public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ")"; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	/// <summary>
	/// Any index other than 0 or 1 gives z here, whereas Unity throws IndexOutOfRangeException for
	/// an index outside 0 to 2.
	/// </summary>
	internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
	public float magnitude { get { return (float) Math.Sqrt(x * x + y * y + z * z); } }
	/// <summary>
	/// Only an exact zero vector comes back as it is. Unity returns zero for any magnitude up to
	/// 1e-5, while this scales such a vector up to length 1.
	/// </summary>
	internal Vector3 normalized { get { float m = magnitude; return m == 0 ? this : this * (1 / m); } }
	internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
}

public struct Vector4 {
	public float x, y, z, w;
	public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	static Quaternion Axis(float degrees, float ax, float ay, float az) {
		double h = degrees * Math.PI / 360;
		float s = (float) Math.Sin(h);
		return new Quaternion(ax * s, ay * s, az * s, (float) Math.Cos(h));
	}
	public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }
	internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

	public Vector3 eulerAngles {
		get {
			double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
			double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
			double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
			return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
		}
	}
	static float Degrees(double radians) { return (float) ((radians * 180 / Math.PI + 360) % 360); }

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Cross(u, v) * 2;
		return v + t * q.w + Cross(u, t);
	}
	static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
}

public static class Mathf {
	internal const float Rad2Deg = (float) (180 / Math.PI);
	internal static float Sqrt(float f) { return (float) Math.Sqrt(f); }
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	public static float LerpAngle(float a, float b, float t) {
		float delta = ((b - a) % 360 + 540) % 360 - 180;
		return a + delta * Clamp(t, 0, 1);
	}
	// A critically damped spring towards the target over about smoothTime seconds.
	public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
		float dt = Time.deltaTime, omega = 2 / Math.Max(0.0001f, smoothTime), x = omega * dt;
		float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = current - target, temp = (currentVelocity + omega * change) * dt;
		currentVelocity = (currentVelocity - omega * temp) * decay;
		float output = target + (change + temp) * decay;
		if ((target - current > 0) == (output > target)) { output = target; currentVelocity = 0; }
		return output;
	}
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public float xMin { get { return x; } }
	public float yMin { get { return y; } }
	public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
	public static Color red { get { return new Color(1, 0, 0, 1); } }
	public static Color green { get { return new Color(0, 1, 0, 1); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
}

// Nothing is drawn: the GUI matrix is a plain value.
public struct Matrix4x4 { }

public static class Random {
	static readonly System.Random generator = new System.Random();
	public static int Range(int min, int max) { return generator.Next(min, max); }
}
}
