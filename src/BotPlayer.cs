/*
 * Plays the game automatically through the ball's public controls. On the ground it jumps near the
 * far end of the tile, and in the air it switches color until the ball matches the next tile.
 * After each action, a cooldown of 0.15 divided by timeScale holds off the air logic.
 */
using UnityEngine;

public class BotPlayer : MonoBehaviour 
{
	private float			m_UpdateAirCooldown;

	void Start () 
	{
	
	}

	void Update () 
	{
		Ball ball = Singleton<TheGame>.Instance.m_Ball;
		if (ball.isGrounded) 
		{
			UpdateGrounded ();
		}
		else
		{
			UpdateAir ();
		}
	}

	void	UpdateGrounded()
	{
		GameObject tile = Singleton<TheGame>.Instance.m_Ball.currentTile;
		if (null != tile) 
		{
			Vector3 ptA = tile.transform.localPosition;
			ptA.x += tile.transform.localScale.x * 0.5f;
			ptA.y = tile.transform.localScale.y;
			float dif = (Singleton<TheGame>.Instance.m_Ball.transform.localPosition - ptA).magnitude;
			// The target is the top corner of the tile's right edge, found as the centre x plus
			// half the width.
			if (dif <= 0.6f) 
			{
				Singleton<TheGame>.Instance.m_Ball.Jump();
				m_UpdateAirCooldown = 0.15f / Time.timeScale;
			}
		}
	}

	void	UpdateAir()
	{
		if (m_UpdateAirCooldown <= 0.0f) 
		{
			Ball ball = Singleton<TheGame>.Instance.m_Ball;
			GameObject currentTile = ball.currentTile;
			if (null == currentTile)
				return;
			TileData currentData = currentTile.GetComponent<TileData> ();

			// Waits until the current tile has been scored, so the ball has landed there before
			// the bot looks ahead.
			if (currentData.m_AlreadyHitByBall == false)
				return;

			int index = Singleton<TheGame>.Instance.m_Level.tiles.IndexOf (currentTile);
			index++;
			GameObject nextTile = Singleton<TheGame>.Instance.m_Level.tiles [index];
			currentData = nextTile.GetComponent<TileData> ();

			if (currentData.m_Color != ball.currentColor) 
			{
				ball.SwitchColor ();
				m_UpdateAirCooldown = 0.15f / Time.timeScale;
			}
		}
		else
		{
			m_UpdateAirCooldown -= Time.deltaTime;
		}
	}
} // ~BotPlayer
