// Stand-in for the Unity engine: Vector3 and Quaternion, handing the math to System.Numerics. As in
// the engine, +Z is forward: after rotation = LookRotation(d), rotation * forward is d normalized.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);
		public static readonly Vector3 up = new Vector3(0, 1, 0);

		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return N.Vector3.Add(a, b); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return N.Vector3.Subtract(a, b); }
		public static Vector3 operator *(Vector3 a, float d) { return N.Vector3.Multiply(a, d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return N.Vector3.Distance(a, b);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		N.Quaternion q;

		public static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = (N.Vector3)forward;
			if (f == N.Vector3.Zero)
				return identity;
			f = N.Vector3.Normalize(f);
			var side = N.Vector3.Cross(N.Vector3.UnitY, f);
			var right = side.LengthSquared() > 1e-12f ? N.Vector3.Normalize(side) : N.Vector3.UnitX;
			var up = N.Vector3.Cross(f, right);
			var m = new N.Matrix4x4(right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(m) };
		}

		// t is clamped to 0..1, as in the engine.
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)) };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return N.Vector3.Transform(point, rotation.q);
		}
	}
}
