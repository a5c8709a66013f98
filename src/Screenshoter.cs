/*
 * Pressing S captures one screenshot for each listed store size. Each target is halved until its
 * height fits the last entry of Screen.resolutions, and the capture uses the matching supersize
 * factor to restore full size. For example, the 2048 x 2732 target on a 1080-high screen becomes
 * 512 x 683 at factor 4.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Screenshoter : MonoBehaviour 
{
	private static int	s_Count = 1;

	private class Screenshot
	{
		public string	device;
		public Vector2	resolution;
		public Screenshot(string _device,  Vector2 _resolution)
		{
			device = _device;
			resolution = _resolution;
		}
	}

	List<Screenshot>	m_Screeshots;

	void Start () 
	{
		m_Screeshots = new List<Screenshot> ();
		m_Screeshots.Add (new Screenshot ("ios 3.5", new Vector2 (640.0f, 960.0f))); // iPhone 3.5" : 640 x 960
		m_Screeshots.Add (new Screenshot ("ios 4.0", new Vector2 (640.0f, 1136.0f))); // iPhone 4" : 640 x 1136
		m_Screeshots.Add (new Screenshot ("ios 4.7", new Vector2 (750.0f, 1334.0f))); // iPhone 4.7" : 750 x 1334
		m_Screeshots.Add (new Screenshot ("ios 5.5", new Vector2 (1242.0f, 2208.0f))); // iPhone 5.5" : 1242 x 2208
		m_Screeshots.Add (new Screenshot ("ios ipad", new Vector2 (1536.0f, 2048.0f))); // iPad 9.7" : 1536 x 2048	
		m_Screeshots.Add (new Screenshot ("ios ipad pro", new Vector2 (2048.0f, 2732.0f))); // iPad 12.9" : 2048 x 2732
		m_Screeshots.Add (new Screenshot ("android", new Vector2 (1080.0f, 1920.0f))); // Google Play 1920 x 1080
	}

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.S)) 
		{
			StartCoroutine ("DoScreenshots");
		}
	}

	IEnumerator DoScreenshots()
	{
		foreach(Screenshot sc in m_Screeshots)
		{
			int width = (int)sc.resolution.x;
			int height = (int)sc.resolution.y;
			Resolution	maxRes = Screen.resolutions [Screen.resolutions.Length - 1];
			int superscale = 1;
			while (maxRes.height < height) 
			{
				width /= 2;
				height /= 2;
				superscale *= 2;
			}

			Screen.SetResolution(width, height, false);
			// Waiting for two frame ends gives the resolution change time to apply before the
			// capture.
			yield return new WaitForEndOfFrame ();
			yield return new WaitForEndOfFrame ();
			Application.CaptureScreenshot (sc.device + "_"+s_Count +".png", superscale);
			yield return new WaitForEndOfFrame ();
			yield return new WaitForEndOfFrame ();
		}

		// The counter rises once per batch, so each press writes a new set of file names.
		s_Count++;
		yield return null;
	}

} // ~Screenshoter
