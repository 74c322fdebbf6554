// Stand-in for the Unity engine (UnityEngine): vectors, rotations, random numbers and time.
// Rotations hand on to System.Numerics; Unity's axes are kept (left-handed, +z forward).
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)System.Math.Sqrt(Dot(this, this)); } }
		/// <summary>
		/// A zero vector gives NaN components here; Unity's normalized returns the zero vector.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * System.Math.Clamp(t, 0, 1); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal N.Vector3 N { get { return new N.Vector3(x, y, z); } }
		public override string ToString() { return $"({x:F1}, {y:F1}, {z:F1})"; }
	}

	public struct Quaternion
	{
		N.Quaternion q;
		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, System.Math.Clamp(t, 0, 1)) }; }

		public static Vector3 operator *(Quaternion rotation, Vector3 v)
		{
			var r = N.Vector3.Transform(v.N, rotation.q);
			return new Vector3(r.X, r.Y, r.Z);
		}

		/// <summary>
		/// World up is the only reference axis here, so a zero forward or one straight up or down
		/// yields NaN, where Unity still returns a usable rotation.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var z = N.Vector3.Normalize(forward.N);
			var x = N.Vector3.Normalize(N.Vector3.Cross(Vector3.up.N, z));
			var y = N.Vector3.Cross(z, x);
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)) };
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}
}
