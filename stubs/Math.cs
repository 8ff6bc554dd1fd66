// Stand-in for the Unity engine (not Unity's code): vectors, rotations and Mathf, with only the
// members that the game's scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude => (float) Math.Sqrt (x * x + y * y);

		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);

		public static float Distance (Vector2 a, Vector2 b) {
			return (a - b).magnitude;
		}

		/// <summary>Moves at most maxDistanceDelta toward target, never past it.</summary>
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) {
			// At distance 0 with a negative maxDistanceDelta this divides 0 by 0 and gives NaN,
			// whereas Unity returns target for any zero distance.
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3 (0, 0, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		/// <summary>A turn of angle degrees about a unit axis.</summary>
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			float half = angle * Mathf.Deg2Rad / 2, sin = (float) Math.Sin (half);
			return new Quaternion (axis.x * sin, axis.y * sin, axis.z * sin, (float) Math.Cos (half));
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float) (Math.PI / 180), Rad2Deg = (float) (180 / Math.PI);

		public static float Max (float a, float b) => Math.Max (a, b);
		public static float Atan2 (float y, float x) => (float) Math.Atan2 (y, x);
	}
}
