// Stand-in for the Unity engine's player loop (not Unity itself): the host calls Frame once a
// frame; it runs Start, Update, the sphere-box contacts and the coroutines of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject>		s_Objects = new List<GameObject> ();
		internal static List<MonoBehaviour>		s_Behaviours = new List<MonoBehaviour> ();
		internal static List<IEnumerator>		s_Coroutines = new List<IEnumerator> ();
		private static HashSet<(Collider, Collider)>	s_Touching = new HashSet<(Collider, Collider)> ();

		public static void NewScene()
		{
			s_Objects.Clear ();
			s_Behaviours.Clear ();
			s_Coroutines.Clear ();
			s_Touching.Clear ();
			Time.time = 0.0f;
		}

		public static void Frame( bool _Click, KeyCode _Key )
		{
			Input.s_Click = _Click;
			Input.s_Key = _Key;
			Time.time += Time.deltaTime;

			// Start is sent here even to a behaviour that is disabled, unlike Unity, which calls
			// Start only once the script is enabled.
			foreach (MonoBehaviour b in s_Behaviours.ToArray ())
				if (!b.m_Started)
				{
					b.m_Started = true;
					Send (b, "Start");
				}
			foreach (MonoBehaviour b in s_Behaviours.ToArray ())
				if (b.enabled && !b.m_Destroyed)
					Send (b, "Update");

			Contacts ();

			// Every coroutine moves on once per frame, whatever it yielded; Unity would hold one
			// that yields WaitForSeconds until that time has passed.
			foreach (IEnumerator routine in s_Coroutines.ToArray ())
				if (!routine.MoveNext ())
					s_Coroutines.Remove (routine);

			s_Objects.RemoveAll (go => go.m_Destroyed);
			s_Behaviours.RemoveAll (b => b.m_Destroyed);
			s_Touching.RemoveWhere (pair => pair.Item1.m_Destroyed || pair.Item2.m_Destroyed);
			Input.s_Click = false;
			Input.s_Key = KeyCode.None;
		}

		internal static object Send( MonoBehaviour _Behaviour, string _Message, params object[] _Args )
		{
			MethodInfo method = _Behaviour.GetType ().GetMethod (_Message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return null != method ? method.Invoke (_Behaviour, _Args) : null;
		}

		/// <summary>
		/// A sphere touches a box while its centre lies within its radius (times the largest scale)
		/// plus 0.01 of the box's closest point; the normal points from that point to the centre.
		/// </summary>
		private static void Contacts()
		{
			foreach (GameObject a in s_Objects.ToArray ())
			{
				SphereCollider sphere = a.GetComponent<SphereCollider> ();
				if (null == sphere || a.m_Destroyed)
					continue;
				Vector3 centre = a.transform.localPosition;
				Vector3 scale = a.transform.localScale;
				float radius = sphere.radius * Math.Max (scale.x, Math.Max (scale.y, scale.z));
				foreach (GameObject b in s_Objects.ToArray ())
				{
					BoxCollider box = b.GetComponent<BoxCollider> ();
					if (null == box || b.m_Destroyed)
						continue;
					Bounds bounds = box.bounds;
					Vector3 min = bounds.center - bounds.extents;
					Vector3 max = bounds.center + bounds.extents;
					Vector3 closest = new Vector3 (Math.Clamp (centre.x, min.x, max.x), Math.Clamp (centre.y, min.y, max.y), Math.Clamp (centre.z, min.z, max.z));
					Vector3 normal = centre - closest;
					bool touching = normal.magnitude <= radius + 0.01f;
					normal = normal.magnitude > 0.0f ? Vector3.Normalize (normal) : Vector3.up;
					if (touching && s_Touching.Add ((sphere, box)))
						Tell ("OnCollisionEnter", sphere, box, normal);
					else if (!touching && s_Touching.Remove ((sphere, box)))
						Tell ("OnCollisionExit", sphere, box, normal);
				}
			}
		}

		private static void Tell( string _Message, Collider _A, Collider _B, Vector3 _Normal )
		{
			ContactPoint[] contacts = { new ContactPoint { normal = _Normal } };
			foreach (MonoBehaviour b in s_Behaviours.ToArray ())
				if (b.gameObject == _A.gameObject || b.gameObject == _B.gameObject)
					Send (b, _Message, new Collision { collider = b.gameObject == _A.gameObject ? _B : _A, contacts = contacts });
		}
	} // ~Engine
}
