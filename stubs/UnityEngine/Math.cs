// Stand-in for the Unity engine: vectors, rotations, colours and the maths the scripts call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Vector, rotation and colour maths built on System.MathF: rotations are quaternions that
	/// Euler builds from three AngleAxis turns, and a quaternion turns a vector by multiplying out
	/// q·v·q⁻¹.
	/// </summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float nX, float nY, float nZ)
		{
			x = nX; y = nY; z = nZ;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public void Normalize()
		{
			this = normalized;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float n) { return new Vector3(a.x * n, a.y * n, a.z * n); }
		public static Vector3 operator *(float n, Vector3 a) { return a * n; }
		public static Vector3 operator /(Vector3 a, float n) { return new Vector3(a.x / n, a.y / n, a.z / n); }

		public override string ToString()
		{
			return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float nX, float nY, float nZ, float nW)
		{
			x = nX; y = nY; z = nZ; w = nW;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// a turn of nDegrees about the unit vector nAxis
		internal static Quaternion AngleAxis(float nDegrees, Vector3 nAxis)
		{
			float h = nDegrees * Mathf.Deg2Rad / 2;
			nAxis *= MathF.Sin(h);
			return new Quaternion(nAxis.x, nAxis.y, nAxis.z, MathF.Cos(h));
		}

		// turns about z, then x, then y, as Unity does
		public static Quaternion Euler(Vector3 nAngles)
		{
			return AngleAxis(nAngles.y, Vector3.up) * AngleAxis(nAngles.x, new Vector3(1, 0, 0)) * AngleAxis(nAngles.z, new Vector3(0, 0, 1));
		}

		// looks along nForward, kept upright
		internal static Quaternion LookRotation(Vector3 nForward)
		{
			nForward.Normalize();
			return Euler(new Vector3(-MathF.Asin(nForward.y) * Mathf.Rad2Deg, MathF.Atan2(nForward.x, nForward.z) * Mathf.Rad2Deg, 0));
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 r = this * new Vector3(1, 0, 0), u = this * Vector3.up, f = this * new Vector3(0, 0, 1);
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
			}
		}

		static float Degrees(float nRadians)
		{
			return (nRadians * Mathf.Rad2Deg + 360) % 360;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float nR, float nG, float nB, float nA = 1)
		{
			r = nR; g = nG; b = nB; a = nA;
		}

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float nX, float nY, float nWidth, float nHeight)
		{
			x = nX; y = nY; width = nWidth; height = nHeight;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public const float Rad2Deg = 180 / MathF.PI;

		public static float Sin(float n)
		{
			return MathF.Sin(n);
		}

		public static int RoundToInt(float n)
		{
			return (int)MathF.Round(n);
		}
	}

	// seeded the same each run, so that a run can be played again
	public static class Random
	{
		static System.Random pRandom = new System.Random(7316);

		public static int Range(int nMin, int nMax)
		{
			return nMax <= nMin ? nMin : pRandom.Next(nMin, nMax);
		}

		/// <summary>
		/// Unity's float Range can return nMax itself, but NextDouble stays below 1, so this stub
		/// never returns nMax.
		/// </summary>
		public static float Range(float nMin, float nMax)
		{
			return nMin + (float)pRandom.NextDouble() * (nMax - nMin);
		}
	}
}
