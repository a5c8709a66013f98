/*
 * Holds shared constants and the Level component that builds the endless track. Level keeps a list
 * of box tiles laid out left to right, and Start and Reset each generate ten of them. Update
 * destroys every tile that is behind the ball and outside the camera view and adds one new tile in
 * its place, so the list stays at ten. The ball reads tiles[0] as its start tile and compares its
 * color index with each tile's TileData.m_Color.
 */
using UnityEngine;
using System.Collections.Generic;

public class Globals
{
	public static readonly Color[]	RGBRAW = { Color.red, Color.green, Color.blue };
	/// <summary>
	/// Tiles and the ball use color indices 0 to 2 into this array. Level picks with
	/// Random.Range(0, 3), so the array must hold at least three colors.
	/// </summary>
	public static Color[]			GAMEPLAYCOLORS = { Color.red, Color.green, Color.blue };

	public static readonly string	PREF_BESTSCORE		= "BestScore";
	public static readonly string	PREF_GAMECOUNT		= "GameCount";

	public static readonly string	STORE_URL		= "store.example/app";

	public static readonly string	ADMOB_INTER_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static readonly string	ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";
	public static readonly string	ADCOLONY_INTER_ZONE = "YOUR_ADCOLONY_ZONE_ID";

	public static readonly string	LEADERBOARD_ID		= "YOUR_LEADERBOARD_ID";

	public static readonly string	ACH_50_P			= "YOUR_ACHIEVEMENT_50_P_ID";
	public static readonly string	ACH_100_P			= "YOUR_ACHIEVEMENT_100_P_ID";
	public static readonly string	ACH_200_P			= "YOUR_ACHIEVEMENT_200_P_ID";
	public static readonly string	ACH_100_G			= "YOUR_ACHIEVEMENT_100_G_ID";
	public static readonly string	ACH_1000_G			= "YOUR_ACHIEVEMENT_1000_G_ID";

	public static readonly string	RATER_APP_ID		= Application.bundleIdentifier;
}

public class Level : MonoBehaviour 
{
	private List<GameObject>	m_Tiles = new List<GameObject>();
	public List<GameObject> tiles
	{
		get {return m_Tiles; }
	}
	private float 				m_Distance;
	private int					m_LastHeight;
	private int					m_NbTileGen;
	
	public Material 			m_Material;

	void Start () 
	{
		m_Distance = 0.0f;
		m_LastHeight = 0;
		m_NbTileGen = 0;
		GenTiles (10);
	}

	void Update () 
	{
		List<GameObject> toRemove = new List<GameObject>();

		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		// Tiles are tested against the ball's x, not the camera's.
		Vector3 cameraPos = Singleton<TheGame>.Instance.ball.transform.localPosition;
		foreach (GameObject tile in m_Tiles) 
		{
			Vector3 p = tile.transform.localPosition;
			p.x += tile.transform.localScale.x * 0.5f;
			p.y += tile.transform.localScale.y;
			bool bVisible = GeometryUtility.TestPlanesAABB(planes, tile.GetComponent<BoxCollider> ().bounds);
			if (p.x < cameraPos.x && !bVisible) 
			{
				toRemove.Add (tile);
			}
		}

		foreach (GameObject tile in toRemove) 
		{
			m_Tiles.Remove(tile);
			Destroy(tile.GetComponent<MeshRenderer> ().material);
			Destroy(tile);
			GenTiles(1);
		}
		toRemove.Clear ();
	}

	void	GenTiles(int _Count)
	{
		for (int i = 0; i < _Count; i++) 
		{
			GameObject tile = GameObject.CreatePrimitive (PrimitiveType.Cube);
			if (null != tile) 
			{
				MeshRenderer mr = tile.GetComponent<MeshRenderer> ();
				TileData tileData = tile.AddComponent<TileData> ();
				if ( null != mr )
				{
					// The first tile, at distance 0, is always color 0 and 6 units wide, so the
					// start tile is long and matches the ball's starting color 0.
					int rn = Random.Range(0, 3);
					mr.sharedMaterial = m_Material;
					if (m_Distance == 0.0f)
						rn = 0;
					mr.material.color = Globals.GAMEPLAYCOLORS[rn];
					tileData.m_Color = rn;
				}

				Transform trans = tile.transform;

				Vector3 scale = new Vector3();
				if (m_Distance == 0.0f)
					scale.x = 6.0f;
				else
					scale.x = Random.Range (1.5f, 3.5f);
				
				// Integer Random.Range excludes its top value. Starting from 0, the first height
				// is 1, then 1 or 2; after a 2 the last branch gives 1 again, so heights stay at 1
				// or 2.
				if (m_LastHeight > 2)
					scale.y = Random.Range (m_LastHeight - 2, m_LastHeight + 3);
				else if (m_LastHeight == 1)
					scale.y = Random.Range (m_LastHeight, m_LastHeight + 2);
				else
					scale.y = 1.0f;
				scale.z = 1.0f;
				m_LastHeight = (int)scale.y;
				tileData.m_Height = m_LastHeight;
				trans.localScale = scale;

				Vector3 pos = trans.localPosition;
				pos.x = m_Distance;
				// A new cube sits centred at the origin, so shifting it by half its size puts its
				// left edge at m_Distance and its base at 0. For example, the first 6-wide tile is
				// centred at x 3, and the next tile starts at 6 + 2.25 = 8.25.
				pos.x += scale.x * 0.5f;
				pos.y += scale.y * 0.5f ;
				trans.localPosition = pos;

				trans.parent = transform;

				m_Distance += scale.x;
				m_Distance += 2.25f;
				
				tile.name = "Tile_" + m_Distance;
				tile.tag = "Ground";
				tileData.m_NbTile = m_NbTileGen;
				m_NbTileGen ++;
				m_Tiles.Add(tile);
			}
		}
	}

	public void	Reset()
	{
		foreach (GameObject tile in m_Tiles)
		{
			Destroy (tile.GetComponent<MeshRenderer> ().material);
			Destroy (tile);
		}
		m_Tiles.Clear ();
		m_Distance = 0.0f;
		m_LastHeight = 0;
		m_NbTileGen = 0;
		GenTiles (10);
	}

} // ~Level
