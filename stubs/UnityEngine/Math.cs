// Stand-in for the Unity engine's value types: Vector2, Vector3, Quaternion, Color, Rect, with the
// operations the scripts and the tween stand-in call. Rotations follow the engine's conventions
// (left-handed, Euler angles applied z, x, then y).
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 LerpUnclamped(Vector2 a, Vector2 b, float t) {
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return LerpUnclamped(a, b, Math.Clamp(t, 0f, 1f));
		}

		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * t;
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		static Quaternion Axis(Vector3 axis, float degrees) {
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 euler) {
			return Axis(Vector3.up, euler.y) * Axis(Vector3.right, euler.x) * Axis(Vector3.forward, euler.z);
		}

		/// <summary>Faces the direction with no roll, the world's up kept up.</summary>
		public static Quaternion LookRotation(Vector3 forward) {
			double yaw = Math.Atan2(forward.x, forward.z) * 180.0 / Math.PI;
			// A zero direction gives Atan2(0, 0) = 0 and a pitch of 0, so identity comes back
			// silently, whereas Unity also logs that the viewing vector is zero.
			double pitch = -Math.Asin(Math.Clamp(forward.y / Math.Max(forward.magnitude, 1e-9f), -1f, 1f)) * 180.0 / Math.PI;
			return Euler(new Vector3((float)pitch, (float)yaw, 0f));
		}

		public static Quaternion Inverse(Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t) {
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0f) {
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			double angle = Math.Acos(Math.Min(dot, 1f));
			double sin = Math.Sin(angle);
			float wa = sin < 1e-6 ? 1f - t : (float)(Math.Sin((1 - t) * angle) / sin);
			float wb = sin < 1e-6 ? t : (float)(Math.Sin(t * angle) / sin);
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color LerpUnclamped(Color x, Color y, float t) {
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}

		/// <summary>Hue, saturation and value from 0 to 1 to an opaque colour.</summary>
		public static Color HSVToRGB(float H, float S, float V) {
			float h = (H - (float)Math.Floor(H)) * 6f;
			int sector = (int)h % 6;
			float f = h - (float)Math.Floor(h);
			float p = V * (1f - S), q = V * (1f - S * f), t = V * (1f - S * (1f - f));
			switch (sector) {
				case 0: return new Color(V, t, p);
				case 1: return new Color(q, V, p);
				case 2: return new Color(p, V, t);
				case 3: return new Color(p, q, V);
				case 4: return new Color(t, p, V);
				default: return new Color(V, p, q);
			}
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
