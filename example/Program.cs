// The host's part that Unity plays: builds the game's scene, then reads commands from standard
// input (a number N runs N frames, "click" one frame with the mouse pressed, "s" one frame with
// the S key pressed) and prints one status line after each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static TheGame BuildScene()
	{
		Engine.NewScene ();
		Screen.resolutions = new Resolution[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
		Screen.SetResolution (1920, 1080, false);

		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.transform.localPosition = new Vector3 (5.0f, 3.0f, -10.0f);

		Level level = new GameObject ("Level").AddComponent<Level> ();
		level.m_Material = new Material ();

		GameObject ballObject = GameObject.CreatePrimitive (PrimitiveType.Sphere);
		ballObject.transform.localPosition = new Vector3 (1.0f, 1.25f, 0.0f);
		ballObject.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		ballObject.AddComponent<AudioSource> ();
		Ball ball = ballObject.AddComponent<Ball> ();
		ball.m_Particles = new ParticleSystem[Globals.GAMEPLAYCOLORS.Length];
		for (int i = 0; i < ball.m_Particles.Length; i++)
			ball.m_Particles[i] = Child (ballObject, "Particles").AddComponent<ParticleSystem> ();
		Child (ballObject, "Trail").AddComponent<TrailRenderer> ();
		ball.m_JumpSound = new AudioClip ();
		ball.m_ChangeColorSound = new AudioClip ();
		ball.m_DieSound = new AudioClip ();

		BotPlayer bot = new GameObject ("BotPlayer").AddComponent<BotPlayer> ();
		new GameObject ("AdManager").AddComponent<AdManager> ();
		new GameObject ("Screenshoter").AddComponent<Screenshoter> ();
		TheGame game = new GameObject ("TheGame").AddComponent<TheGame> ();
		game.m_Ball = ball;
		game.m_Level = level;
		game.m_Bot = bot;
		return game;
	}

	static GameObject Child( GameObject _Parent, string _Name )
	{
		GameObject child = new GameObject (_Name);
		child.transform.parent = _Parent.transform;
		return child;
	}

	/// <summary>
	/// Runs one command's frames and returns the status line.
	/// </summary>
	public static string Run( TheGame _Game, string _Command )
	{
		int frames;
		if (!int.TryParse (_Command, out frames))
			frames = 1;
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame (_Command == "click", _Command == "s" ? KeyCode.S : KeyCode.None);
			// The scene's camera follows the ball, whose position the Level takes for the camera's.
			Camera.main.transform.localPosition = new Vector3 (_Game.m_Ball.transform.localPosition.x + 4.0f, 3.0f, -10.0f);
		}

		Ball ball = _Game.m_Ball;
		return string.Format (CultureInfo.InvariantCulture, "time {0:0.00} demo {1} ball {2} x {3:0.00} y {4:0.00} colour {5} score {6} grounded {7} tiles {8}",
			Time.time, _Game.demo, ball.state, ball.transform.localPosition.x, ball.transform.localPosition.y,
			ball.currentColor, ball.currentScore, ball.isGrounded, _Game.m_Level.tiles.Count);
	}

	static void Main()
	{
		TheGame game = BuildScene ();
		string line;
		while (null != (line = Console.ReadLine ()))
			Console.WriteLine (Run (game, line.Trim ()));
	}
} // ~Program
