// Stand-in for the Unity engine's value types and maths (not Unity itself), with Unity's meanings.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float	x;
		public float	y;

		public Vector2( float _X, float _Y )
		{
			x = _X;
			y = _Y;
		}
	} // ~Vector2

	public struct Vector3
	{
		public float	x;
		public float	y;
		public float	z;

		public static readonly Vector3	zero = new Vector3 (0.0f, 0.0f, 0.0f);
		public static readonly Vector3	up = new Vector3 (0.0f, 1.0f, 0.0f);

		public Vector3( float _X, float _Y, float _Z )
		{
			x = _X;
			y = _Y;
			z = _Z;
		}

		public float	magnitude
		{
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 operator +( Vector3 _A, Vector3 _B )
		{
			return new Vector3 (_A.x + _B.x, _A.y + _B.y, _A.z + _B.z);
		}

		public static Vector3 operator -( Vector3 _A, Vector3 _B )
		{
			return new Vector3 (_A.x - _B.x, _A.y - _B.y, _A.z - _B.z);
		}

		public static Vector3 operator *( Vector3 _A, float _F )
		{
			return new Vector3 (_A.x * _F, _A.y * _F, _A.z * _F);
		}

		public static float Dot( Vector3 _A, Vector3 _B )
		{
			return _A.x * _B.x + _A.y * _B.y + _A.z * _B.z;
		}

		public static Vector3 Normalize( Vector3 _V )
		{
			float mag = _V.magnitude;
			if (mag <= 1e-5f)
				return zero;
			return new Vector3 (_V.x / mag, _V.y / mag, _V.z / mag);
		}

		public static Vector3 Lerp( Vector3 _A, Vector3 _B, float _T )
		{
			return _A + (_B - _A) * Math.Clamp (_T, 0.0f, 1.0f);
		}

		/// <summary>
		/// The angle in degrees, 0 to 180, between two vectors.
		/// </summary>
		public static float Angle( Vector3 _From, Vector3 _To )
		{
			float denominator = _From.magnitude * _To.magnitude;
			if (denominator < 1e-15f)
				return 0.0f;
			return (float)(Math.Acos (Math.Clamp (Dot (_From, _To) / denominator, -1.0f, 1.0f)) * 180.0 / Math.PI);
		}
	} // ~Vector3

	/// <summary>
	/// This Color has no alpha channel, unlike Unity's, whose three-value constructor sets alpha to
	/// 1.
	/// </summary>
	public struct Color
	{
		public float	r;
		public float	g;
		public float	b;

		public static readonly Color	red = new Color (1.0f, 0.0f, 0.0f);
		public static readonly Color	green = new Color (0.0f, 1.0f, 0.0f);
		public static readonly Color	blue = new Color (0.0f, 0.0f, 1.0f);

		public Color( float _R, float _G, float _B )
		{
			r = _R;
			g = _G;
			b = _B;
		}
	} // ~Color

	public static class Mathf
	{
		public static float Abs( float _F )
		{
			return Math.Abs (_F);
		}
	} // ~Mathf

	public static class Random
	{
		private static System.Random	s_Random = new System.Random ();

		/// <summary>
		/// The max is excluded.
		/// </summary>
		public static int Range( int _Min, int _Max )
		{
			return s_Random.Next (_Min, _Max);
		}

		/// <summary>
		/// The max is included.
		/// </summary>
		public static float Range( float _Min, float _Max )
		{
			return _Min + (_Max - _Min) * (float)(s_Random.Next () / (double)(int.MaxValue - 1));
		}
	} // ~Random

	/// <summary>
	/// The points p with Dot(normal, p) + distance == 0; the normal's side is positive.
	/// </summary>
	public struct Plane
	{
		public Vector3	normal;
		public float	distance;

		public Plane( Vector3 _Normal, Vector3 _Point )
		{
			normal = Vector3.Normalize (_Normal);
			distance = -Vector3.Dot (normal, _Point);
		}
	} // ~Plane

	public struct Bounds
	{
		public Vector3	center;
		public Vector3	extents;

		public Bounds( Vector3 _Center, Vector3 _Size )
		{
			center = _Center;
			extents = _Size * 0.5f;
		}
	} // ~Bounds

	public struct Resolution
	{
		public int	width;
		public int	height;
	} // ~Resolution
}
