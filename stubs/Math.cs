// Stand-in for the Unity engine's value types and maths: vectors, rotation, colour, rays, layer
// masks, Mathf and Random.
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

		public static Vector2 zero => new Vector2(0, 0);

		public static float Distance(Vector2 a, Vector2 b)
		{
			return ((Vector3)a - b).magnitude;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		/// <summary>
		/// Compares exactly, while Unity's Vector2 == treats very close vectors as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals(object other) => other is Vector2 v && this == v;
		public override int GetHashCode() => (x, y).GetHashCode();
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	// Kept as Euler angles: the scripts only turn about z
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
		public static implicit operator int(LayerMask mask) => mask.value;
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Pow(float f, float p)
		{
			return MathF.Pow(f, p);
		}

		public static int RoundToInt(float f)
		{
			return (int)MathF.Round(f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The upper bound is excluded
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
