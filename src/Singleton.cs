using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// The scene's T, looked up at each call so a new scene's object is found.
	/// </summary>
	public static T	Instance
	{
		get { return FindObjectOfType<T> (); }
	}
} // ~Singleton
