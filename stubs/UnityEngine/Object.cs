// Stand-in for the Unity engine (not Unity itself): the scene's objects, components and behaviours,
// with only the members the game's scripts call. Engine.cs runs their frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string	name;
		internal bool	m_Destroyed;

		/// <summary>
		/// Like Unity, the object leaves at the end of the frame.
		/// </summary>
		public static void Destroy( Object _Object )
		{
			_Object.m_Destroyed = true;
			GameObject go = _Object as GameObject;
			if (null != go)
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.s_Objects)
			{
				T found = go.GetComponent<T> ();
				if (null != found && !go.m_Destroyed)
					return found;
			}
			return null;
		}
	} // ~Object

	public enum PrimitiveType
	{
		Sphere,
		Cube
	}

	public class GameObject : Object
	{
		public string				tag = "Untagged";
		public Transform			transform;
		internal List<Component>	m_Components = new List<Component> ();

		public GameObject( string _Name )
		{
			name = _Name;
			transform = AddComponent<Transform> ();
			Engine.s_Objects.Add (this);
		}

		public static GameObject CreatePrimitive( PrimitiveType _Type )
		{
			GameObject go = new GameObject (_Type.ToString ());
			go.AddComponent<MeshRenderer> ();
			if (_Type == PrimitiveType.Cube)
				go.AddComponent<BoxCollider> ();
			else
				go.AddComponent<SphereCollider> ();
			return go;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			m_Components.Add (c);
			if (c is MonoBehaviour)
				Engine.s_Behaviours.Add (c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : Object
		{
			foreach (Component c in m_Components)
				if (c is T)
					return c as T;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Object
		{
			T found = GetComponent<T> ();
			foreach (GameObject go in Engine.s_Objects)
				if (null == found && go.transform.parent == transform)
					found = go.GetComponentInChildren<T> ();
			return found;
		}
	} // ~GameObject

	public class Component : Object
	{
		public GameObject	gameObject;

		public Transform	transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Object
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T>() where T : Object
		{
			return gameObject.GetComponentInChildren<T> ();
		}
	} // ~Component

	/// <summary>
	/// The parent is taken to stand at the origin, so local values are world values.
	/// </summary>
	public class Transform : Component
	{
		public Vector3		localPosition;
		public Vector3		localEulerAngles;
		public Vector3		localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		public Transform	parent;
	} // ~Transform

	public class Behaviour : Component
	{
		public bool	enabled = true;
	} // ~Behaviour

	public class MonoBehaviour : Behaviour
	{
		internal bool	m_Started;

		public void StartCoroutine( string _MethodName )
		{
			IEnumerator routine = (IEnumerator)Engine.Send (this, _MethodName);
			if (routine.MoveNext ())
				Engine.s_Coroutines.Add (routine);
		}
	} // ~MonoBehaviour
}
