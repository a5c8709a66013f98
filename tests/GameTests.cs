using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's scene is static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	static TheGame NewGame()
	{
		// The first frame sends every Start, which begins a demo run. The click on the next frame
		// makes TheGame.Update start a played run, which disables the bot.
		TheGame game = Program.BuildScene ();
		Program.Run (game, "1");
		Program.Run (game, "click");
		return game;
	}

	static void RunUntilNot( TheGame _Game, Ball.BallState _State )
	{
		// The cap of 600 frames, ten seconds of game time at the default scale, stops a state that
		// never ends from hanging the test.
		for (int i = 0; i < 600 && _Game.m_Ball.state == _State; i++)
			Program.Run (_Game, "1");
	}

	/// <summary>
	/// Puts the ball _AboveTop over tile _Index (or beside its side) and lets it fall onto it.
	/// </summary>
	static Ball DropOnTile( TheGame _Game, int _Index, float _XFromLeft, float _AboveTop, int _Color )
	{
		Transform tile = _Game.m_Level.tiles[_Index].transform;
		tile.GetComponent<TileData> ().m_Color = _Color;
		// The tile's height is used as its top because tiles stand on y 0. For example, a tile
		// centred at x 8 with width 2 and height 1 puts the ball at x 7 plus _XFromLeft and y 1
		// plus _AboveTop. Negative values for both put the ball beside the tile's side.
		_Game.m_Ball.transform.localPosition = new Vector3 (tile.localPosition.x - tile.localScale.x * 0.5f + _XFromLeft, tile.localScale.y + _AboveTop, 0.0f);
		Program.Run (_Game, "10");
		return _Game.m_Ball;
	}

	[Fact]
	public void GameFlow_DemoThenGamesThenDemoComesBack()
	{
		TheGame game = Program.BuildScene ();
		Program.Run (game, "60");
		Assert.True (game.demo);
		Assert.True (game.m_Bot.enabled);

		Program.Run (game, "click");
		Assert.False (game.demo);
		Assert.False (game.m_Bot.enabled);
		// A click during the demo starts a fresh run: ten tiles numbered from 0, with the ball
		// back at BuildScene's x of 1.
		Assert.Equal (10, game.m_Level.tiles.Count);
		Assert.Equal (0, game.m_Level.tiles[0].GetComponent<TileData> ().m_NbTile);
		Assert.Equal (1.0f, game.m_Ball.transform.localPosition.x);
		Program.Run (game, "30");
		Assert.True (game.m_Ball.isGrounded);

		// Without clicks the played ball falls and dies. The extra 60 frames show that a dead
		// game, unlike the demo, waits for a click before it restarts.
		RunUntilNot (game, Ball.BallState.Normal);
		RunUntilNot (game, Ball.BallState.Dying);
		Program.Run (game, "60");
		Assert.Equal (Ball.BallState.Dead, game.m_Ball.state);
		Program.Run (game, "click");
		Assert.Equal (Ball.BallState.Normal, game.m_Ball.state);
		Assert.False (game.demo);

		game = Program.BuildScene ();
		Program.Run (game, "1");
		// A death during the demo needs no click: one frame after Dead, Update starts a new demo
		// run with the ball near its start.
		game.GameOver ();
		RunUntilNot (game, Ball.BallState.Dying);
		Program.Run (game, "1");
		Assert.Equal (Ball.BallState.Normal, game.m_Ball.state);
		Assert.True (game.demo);
		Assert.True (game.m_Ball.transform.localPosition.x < 1.5f);
	}

	[Fact]
	public void PlayRun_ClickJumpsOnTheGroundAndSwitchesColourInTheAir()
	{
		TheGame game = NewGame ();
		Assert.True (game.m_Ball.isGrounded);
		Program.Run (game, "click");
		Program.Run (game, "5");
		Assert.False (game.m_Ball.isGrounded);
		Assert.True (game.m_Ball.transform.localPosition.y > 1.5f);
		// Two clicks in the air give colour 2 and a third gives 0, so the colour steps by one and
		// wraps after three.
		Program.Run (game, "click");
		Program.Run (game, "click");
		Assert.Equal (2, game.m_Ball.currentColor);
		Program.Run (game, "click");
		Assert.Equal (0, game.m_Ball.currentColor);
	}

	[Fact]
	public void PlayRun_LandingScoresOnceOnTheBallsColourAndKillsOtherwise()
	{
		TheGame game = NewGame ();
		Assert.Equal (0, game.m_Ball.currentScore);
		// The starting tile already counts as hit, so landing on it scored nothing.
		Assert.True (game.m_Level.tiles[0].GetComponent<TileData> ().m_AlreadyHitByBall);

		// Landing on tile 1 with the ball's own colour scores once. A second drop on the same tile
		// adds nothing and leaves the ball alive.
		Ball ball = DropOnTile (game, 1, 0.3f, 0.4f, 0);
		Assert.True (ball.isGrounded);
		Assert.Equal (1, ball.currentScore);
		DropOnTile (game, 1, 0.3f, 0.4f, 0);
		Assert.Equal (1, ball.currentScore);
		Assert.Equal (Ball.BallState.Normal, ball.state);

		ball = DropOnTile (NewGame (), 2, 0.3f, 0.4f, 1);
		Assert.Equal (Ball.BallState.Dying, ball.state);
		Assert.Equal (0, ball.currentScore);

		// Starting left of tile 1 and below its top makes the ball meet the tile's side, which
		// kills it even though the colours match.
		ball = DropOnTile (NewGame (), 1, -0.3f, -0.5f, 0);
		Assert.Equal (Ball.BallState.Dying, ball.state);
	}

	[Fact]
	public void PlayRun_FallDiesWithParticlesAndSound()
	{
		TheGame game = NewGame ();
		Ball ball = game.m_Ball;
		RunUntilNot (game, Ball.BallState.Normal);
		// The ball leaves Normal only once it is at or below y 0.
		Assert.True (ball.transform.localPosition.y <= 0.0f);
		Assert.Equal (Ball.BallState.Dying, ball.state);
		Program.Run (game, "5");
		Assert.True (ball.transform.localScale.x < 0.1f);
		// Each of the first three particle systems takes the matching gameplay colour and is still
		// playing five frames into the death.
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal (Globals.GAMEPLAYCOLORS[i], ball.m_Particles[i].startColor);
			Assert.False (ball.m_Particles[i].isStopped);
		}
		AudioSource sound = ball.GetComponent<AudioSource> ();
		Assert.Same (ball.m_DieSound, sound.clip);
		Assert.True (sound.isPlaying);
		RunUntilNot (game, Ball.BallState.Dying);
		Assert.Equal (Ball.BallState.Dead, ball.state);
		Assert.True (ball.m_Particles[0].isStopped);
	}

	[Fact]
	public void Level_FirstRowThenRecyclesPassedUnseenTilesThenResets()
	{
		TheGame game = Program.BuildScene ();
		Program.Run (game, "1");
		List<GameObject> tiles = game.m_Level.tiles;
		float right = 0.0f;
		for (int i = 0; i < 10; i++)
		{
			TileData data = tiles[i].GetComponent<TileData> ();
			Vector3 pos = tiles[i].transform.localPosition;
			Vector3 scale = tiles[i].transform.localScale;
			Assert.Equal (i, data.m_NbTile);
			Assert.InRange (data.m_Color, 0, 2);
			// Tile 0 spans x 0 to 6 at height 1. Each later tile is 1.5 to 3.5 wide and its left
			// edge lies 2.25 past the previous right edge. So a 2-wide tile 1 would span 8.25 to
			// 10.25, at height 1 or 2. A tile after one of height 2 must have height 1.
			Assert.InRange (scale.x, i == 0 ? 6.0f : 1.5f, i == 0 ? 6.0f : 3.5f);
			int previous = i == 0 ? 0 : tiles[i - 1].GetComponent<TileData> ().m_Height;
			Assert.InRange (data.m_Height, 1, previous == 1 ? 2 : 1);
			Assert.Equal (data.m_Height, scale.y);
			Assert.Equal (i == 0 ? 0.0f : right + 2.25f, pos.x - scale.x * 0.5f, 3);
			Assert.Equal (scale.y * 0.5f, pos.y);
			right = pos.x + scale.x * 0.5f;
		}
		Assert.Equal (0, tiles[0].GetComponent<TileData> ().m_Color);

		// After ten seconds of demo the list still holds ten tiles numbered in a row from above 0,
		// and the first lies wholly left of the ball. Tiles left behind are replaced at the far
		// end rather than added.
		Program.Run (game, "600");
		Assert.Equal (Ball.BallState.Normal, game.m_Ball.state);
		Assert.Equal (10, tiles.Count);
		int first = tiles[0].GetComponent<TileData> ().m_NbTile;
		Assert.True (first > 0);
		for (int i = 0; i < 10; i++)
			Assert.Equal (first + i, tiles[i].GetComponent<TileData> ().m_NbTile);
		Transform passed = tiles[0].transform;
		Assert.True (passed.localPosition.x + passed.localScale.x * 0.5f < game.m_Ball.transform.localPosition.x);

		// Reset rebuilds the first row inside the same list object the test still holds.
		game.m_Level.Reset ();
		Assert.Equal (10, tiles.Count);
		Assert.Equal (0, tiles[0].GetComponent<TileData> ().m_NbTile);
		Assert.Equal (6.0f, tiles[0].transform.localScale.x);
	}

	[Fact]
	public void Demo_BotScoresSeveralTilesAndStaysAlive()
	{
		TheGame game = Program.BuildScene ();
		Program.Run (game, "600");
		Assert.True (game.demo);
		Assert.Equal (Ball.BallState.Normal, game.m_Ball.state);
		// Over 600 frames the bot keeps the demo ball alive and scores on at least five tiles.
		Assert.True (game.m_Ball.currentScore >= 5);
	}

	[Fact]
	public void Ads_GameDeathShowsOnceAnIntervalRotatingProvidersNotInTheDemo()
	{
		StringWriter output = new StringWriter ();
		TextWriter console = Console.Out;
		// The finally block puts the console back even when an assert fails.
		Console.SetOut (output);
		try
		{
			TheGame game = NewGame ();
			AdManager ads = Singleton<AdManager>.Instance;
			Assert.True (ads.IsInterstitialReady ());
			// The first played death shows a Chartboost interstitial, and another interstitial is
			// ready afterwards.
			Program.Run (game, "300");
			Assert.Equal (Ball.BallState.Dead, game.m_Ball.state);
			Assert.Equal ("Ad shown: Chartboost interstitial", output.ToString ().Trim ());
			Assert.True (ads.IsInterstitialReady ());

			// A second death soon after shows nothing: the output still holds only the first line.
			Program.Run (game, "click");
			Program.Run (game, "300");
			Assert.Equal (Ball.BallState.Dead, game.m_Ball.state);
			Assert.Equal ("Ad shown: Chartboost interstitial", output.ToString ().Trim ());

			// After 5400 frames, which is 90 seconds of game time, the next death shows an ad from
			// one of the other two providers.
			Program.Run (game, "5400");
			Program.Run (game, "click");
			Program.Run (game, "300");
			string[] lines = output.ToString ().Trim ().Split ('\n');
			Assert.Equal (2, lines.Length);
			Assert.Contains (lines[1].Trim (), new string[] { "Ad shown: AdMob interstitial", "Ad shown: AdColony video" });

			// A death during the demo, in a new scene, adds no line.
			game = Program.BuildScene ();
			Program.Run (game, "1");
			game.GameOver ();
			Program.Run (game, "100");
			Assert.Equal (2, output.ToString ().Trim ().Split ('\n').Length);
		}
		finally
		{
			Console.SetOut (console);
		}
	}

	[Fact]
	public void Screenshots_OnePressWritesTheSevenDeviceSizesAsABatch()
	{
		string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Directory.CreateDirectory (folder);
		string previous = Directory.GetCurrentDirectory ();
		// CaptureScreenshot is given relative file names, so the test works inside a new temporary
		// folder. The finally block restores the previous directory and deletes that folder.
		Directory.SetCurrentDirectory (folder);
		try
		{
			TheGame game = Program.BuildScene ();
			string[] devices = { "ios 3.5", "ios 4.0", "ios 4.7", "ios 5.5", "ios ipad", "ios ipad pro", "android" };
			// Width and height are listed in pairs per device; for example, "ios 4.7" expects 750
			// by 1334.
			int[] sizes = { 640, 960, 640, 1136, 750, 1334, 1240, 2208, 1536, 2048, 2048, 2732, 1080, 1920 };
			for (int batch = 1; batch <= 2; batch++)
			{
				Program.Run (game, "s");
				Program.Run (game, "60");
				// One S press writes all seven files within 60 frames, with the batch number in
				// each name.
				Assert.Equal (7 * batch, Directory.GetFiles (folder).Length);
				for (int i = 0; i < devices.Length; i++)
				{
					byte[] png = File.ReadAllBytes (devices[i] + "_" + batch + ".png");
					// A PNG stores its width and height as big-endian 32-bit values at bytes 16
					// and 20. Reading only the low two bytes works for sizes below 65536.
					Assert.Equal (sizes[2 * i], png[18] * 256 + png[19]);
					Assert.Equal (sizes[2 * i + 1], png[22] * 256 + png[23]);
				}
			}
		}
		finally
		{
			Directory.SetCurrentDirectory (previous);
			Directory.Delete (folder, true);
		}
	}
} // ~GameTests
