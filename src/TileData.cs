/*
 * Holds one tile's colour index, height, sequence number and already-hit flag.
 */
using UnityEngine;

public class TileData : MonoBehaviour 
{
	public int		m_Color;
	public int		m_Height;
	public int		m_NbTile;
	public bool		m_AlreadyHitByBall;
} // ~TileData
