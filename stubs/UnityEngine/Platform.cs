// Stand-in for the Unity engine's platform (not Unity itself): time, input, screen, application
// and coroutine waits. The host sets the input and the screen's resolutions.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public static class Time
	{
		public static float	timeScale = 1.0f;

		public static float	time { get; internal set; }

		/// <summary>
		/// A frame is a sixtieth of a second, scaled by timeScale.
		/// </summary>
		public static float	deltaTime
		{
			get { return timeScale / 60.0f; }
		}
	} // ~Time

	public enum KeyCode
	{
		None,
		S
	}

	public static class Input
	{
		internal static bool	s_Click;
		internal static KeyCode	s_Key;

		public static bool GetMouseButtonDown( int _Button )
		{
			return _Button == 0 && s_Click;
		}

		public static bool GetKeyDown( KeyCode _Key )
		{
			return _Key == s_Key;
		}
	} // ~Input

	public static class Screen
	{
		public static Resolution[]	resolutions;
		public static int			width;
		public static int			height;

		public static void SetResolution( int _Width, int _Height, bool _FullScreen )
		{
			width = _Width;
			height = _Height;
		}
	} // ~Screen

	public static class Application
	{
		public static string	version = "1.0";
		public static string	bundleIdentifier = "com.example.game";

		/// <summary>
		/// Nothing is rendered: writes a blank PNG of the screen's size times the factor (0 counts as 1).
		/// </summary>
		public static void CaptureScreenshot( string _Filename, int _SuperSize )
		{
			int factor = Math.Max (1, _SuperSize);
			int width = Screen.width * factor;
			int height = Screen.height * factor;
			using (Stream file = File.Create (_Filename))
				new ImageWriter ().WritePng (new byte[width * height], width, height, ColorComponents.Grey, file);
			Console.WriteLine ("Screenshot " + _Filename + " " + width + "x" + height);
		}
	} // ~Application

	public class WaitForEndOfFrame
	{
	} // ~WaitForEndOfFrame
}
