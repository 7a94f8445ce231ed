// A stand-in for the Unity engine: the value types that the game's scripts call, doing their plain arithmetic.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() { return String.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	// Kept as its Euler angles: nothing here composes rotations.
	public struct Quaternion
	{
		public Vector3 eulerAngles { get; set; }

		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// Translation and scale only: the scripts build it with the identity rotation.
	public struct Matrix4x4
	{
		internal Vector3 position, scale;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			// This stub ignores the rotation argument, unlike Unity's TRS, which builds the
			// rotation into the matrix.
			return new Matrix4x4 { position = pos, scale = s };
		}

		internal Rect Apply(Rect r)
		{
			return new Rect(position.x + r.x * scale.x, position.y + r.y * scale.y, r.width * scale.x, r.height * scale.y);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains(Vector2 p)
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}
}
