// Stand-in for the Unity engine's built-in components (not Unity itself): colliders, camera,
// renderers, particles and sound, with only the members the game's scripts call.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
	} // ~Collider

	public class SphereCollider : Collider
	{
		public float	radius = 0.5f;
	} // ~SphereCollider

	public class BoxCollider : Collider
	{
		public Bounds	bounds
		{
			get { return new Bounds (transform.localPosition, transform.localScale); }
		}
	} // ~BoxCollider

	public struct ContactPoint
	{
		public Vector3	normal;
	} // ~ContactPoint

	public class Collision
	{
		public Collider			collider;
		public ContactPoint[]	contacts;
	} // ~Collision

	/// <summary>
	/// A perspective camera looking along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public float	fieldOfView = 60.0f;
		public float	nearClipPlane = 0.3f;
		public float	farClipPlane = 1000.0f;

		public static Camera	main
		{
			get
			{
				foreach (GameObject go in Engine.s_Objects)
					if (go.tag == "MainCamera" && !go.m_Destroyed && null != go.GetComponent<Camera> ())
						return go.GetComponent<Camera> ();
				return null;
			}
		}
	} // ~Camera

	public static class GeometryUtility
	{
		/// <summary>
		/// Left, right, bottom, top, near and far planes, their normals pointing inside.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes( Camera _Camera )
		{
			Vector3 pos = _Camera.transform.localPosition;
			float tanY = (float)Math.Tan (_Camera.fieldOfView * 0.5 * Math.PI / 180.0);
			float tanX = tanY * Screen.width / Screen.height;
			return new Plane[]
			{
				new Plane (new Vector3 (1.0f, 0.0f, tanX), pos),
				new Plane (new Vector3 (-1.0f, 0.0f, tanX), pos),
				new Plane (new Vector3 (0.0f, 1.0f, tanY), pos),
				new Plane (new Vector3 (0.0f, -1.0f, tanY), pos),
				new Plane (new Vector3 (0.0f, 0.0f, 1.0f), pos + new Vector3 (0.0f, 0.0f, _Camera.nearClipPlane)),
				new Plane (new Vector3 (0.0f, 0.0f, -1.0f), pos + new Vector3 (0.0f, 0.0f, _Camera.farClipPlane))
			};
		}

		/// <summary>
		/// False only when the box lies wholly behind one of the planes.
		/// </summary>
		public static bool TestPlanesAABB( Plane[] _Planes, Bounds _Bounds )
		{
			foreach (Plane plane in _Planes)
			{
				Vector3 n = plane.normal;
				Vector3 e = _Bounds.extents;
				float reach = Math.Abs (n.x) * e.x + Math.Abs (n.y) * e.y + Math.Abs (n.z) * e.z;
				if (Vector3.Dot (n, _Bounds.center) + plane.distance + reach < 0.0f)
					return false;
			}
			return true;
		}
	} // ~GeometryUtility

	public class Material : Object
	{
		public Color	color;

		public Material()
		{
		}

		public Material( Material _Source )
		{
			color = _Source.color;
		}
	} // ~Material

	public class Renderer : Component
	{
		public Material		sharedMaterial;
		private Material	m_Material;

		/// <summary>
		/// The renderer's own copy of its shared material, made on first use.
		/// </summary>
		public Material		material
		{
			get
			{
				if (null == m_Material)
					m_Material = null != sharedMaterial ? new Material (sharedMaterial) : new Material ();
				return m_Material;
			}
		}
	} // ~Renderer

	public class MeshRenderer : Renderer
	{
	} // ~MeshRenderer

	public class TrailRenderer : Renderer
	{
	} // ~TrailRenderer

	public class ParticleSystem : Component
	{
		public Color	startColor;
		public float	duration = 1.0f;
		private float	m_PlayedAt = -1.0f;

		public void Play()
		{
			m_PlayedAt = Time.time;
		}

		/// <summary>
		/// True until played, and again once its duration in game time has passed.
		/// </summary>
		public bool		isStopped
		{
			get { return m_PlayedAt < 0.0f || Time.time - m_PlayedAt >= duration; }
		}
	} // ~ParticleSystem

	public class AudioClip : Object
	{
	} // ~AudioClip

	/// <summary>
	/// There is no sound device: playing only marks the clip as played.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip	clip;

		public bool			isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = null != clip;
		}
	} // ~AudioSource
}
