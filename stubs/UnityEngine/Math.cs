// Stand-in for the Unity engine's value types and maths (Vector3, Quaternion, Mathf, Random),
// with only the members that src/ and host/ call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// Rotation about z only: all that iTween's RotateTo and PunchRotation are asked for here.
		internal static Quaternion AboutZ(float degrees)
		{
			double half = degrees * Math.PI / 360;
			return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half));
		}

		internal float zDegrees => (float)(Math.Atan2(z, w) * 360 / Math.PI);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		internal static System.Random source = new System.Random();

		// Like Unity's: the upper end of the int range is left out.
		public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
		public static float value => (float)source.NextDouble();
	}
}
