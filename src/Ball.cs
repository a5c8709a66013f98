/*
 * Moves the player's ball. It runs right at constant speed under hand-made gravity, jumps on a
 * click while grounded, and cycles its color on a click in the air. Collisions with Ground tiles
 * snap it onto the tile's top, end the game on a side hit or a color mismatch, and score the first
 * matching landing on each tile. Die starts the shrink and particle sequence, and once the first
 * particle system stops the ball is Dead and an interstitial is requested outside demo mode. Reset
 * restores the start transform and score, while Play only restarts the state on the first tile.
 */
using UnityEngine;

public class Ball : MonoBehaviour 
{
	public ParticleSystem[] m_Particles;
	public AudioClip		m_JumpSound;
	public AudioClip		m_ChangeColorSound;
	public AudioClip		m_DieSound;

	public enum BallState
	{
		Normal,
		Pause,
		Dying,
		Dead
	}
	private BallState		m_State;

	private Vector3			m_BallForce = Vector3.zero;
	private static float	GRAVITY = -0.8f;
	/// <summary>
	/// Jump speed is -22 times gravity, which is 17.6 units per second upward.
	/// </summary>
	private static Vector3	s_JumpForce = new Vector3( 0.0f, -22.0f * GRAVITY, 0.0f );
	private float			m_Speed = 4.6f;
	private bool			m_Grounded;

	private int				m_CurrentColor;
	private int				m_CurrentScore;

	private Vector3			m_StartPos;
	private Vector3			m_StartRot;
	private Vector3			m_StartScale;

	private GameObject		m_CurrentTile;

	public BallState	state
	{
		get { return m_State; }
	}

	public float	distanceFromStart
	{
		get { return (transform.localPosition - m_StartPos).magnitude; }
	}

	public int		currentColor
	{
		get { return m_CurrentColor; }
	}

	public int		currentScore
	{
		get { return m_CurrentScore; }
	}

	public bool		isGrounded
	{
		get { return m_Grounded; }
	}

	public GameObject currentTile
	{
		get { return m_CurrentTile; }
	}

	public Vector3	direction
	{
		get { return Vector3.Normalize(m_BallForce); }
	}

	public void Start () 
	{
		m_StartPos = transform.localPosition;
		m_StartRot = transform.localEulerAngles;
		m_StartScale = transform.localScale;

		m_State = BallState.Normal;
		m_CurrentColor = 0;
		ApplyColor ();
	}

	void Update () 
	{
		switch (m_State) 
		{
		case BallState.Normal:
			UpdateNormal ();
			break;
		case BallState.Dying:
			UpdateDying ();
			break;
		case BallState.Dead:
			break;
		case BallState.Pause:
			break;
		}
	}

	private void UpdateNormal()
	{
		// In demo mode clicks are ignored, but Jump and SwitchColor can still be called from
		// outside, as BotPlayer does.
		if ( !Singleton<TheGame>.Instance.demo )
		{
			if ( Input.GetMouseButtonDown(0) )
			{
				if ( m_Grounded )
					Jump ();
				else
					SwitchColor ();
			}
		}

		ApplyColor ();
		ApplyForces ();

		// Dropping to local height 0, where the tiles have their base, ends the game.
		if ( transform.localPosition.y <= 0.0f ) 
		{
			Singleton<TheGame>.Instance.GameOver();
		}
	}

	private void UpdateDying()
	{
		Vector3	scale = transform.localScale;
		scale = Vector3.Lerp (scale, Vector3.zero, Time.deltaTime * 20.0f);
		transform.localScale = scale;

		// Only the first particle system decides when dying is over.
		if (m_Particles [0].isStopped) 
		{
			m_State = BallState.Dead;
			if (Singleton<TheGame>.Instance.demo == false)
				Singleton<AdManager>.Instance.ShowInterstitial ();
		}
	}

	void OnCollisionEnter( Collision _Collision )
	{
		GameObject col = _Collision.collider.gameObject;
		if (col.tag == "Ground") 
		{
			m_CurrentTile = col;
			m_Grounded = true;
			float tileY = col.transform.localScale.y;
			int		bottom = 0;
			// A contact counts as a landing when its normal is straight up or straight down,
			// meaning an angle of 0 or 180 within float.Epsilon. A contact on a tile's side gives
			// some other angle.
			foreach (ContactPoint contact in _Collision.contacts) 
			{
				float dif = Mathf.Abs(Vector3.Angle(contact.normal, Vector3.up));
				if ( (dif <= float.Epsilon && dif >= -float.Epsilon) ||
				     (dif - 180.0f <= float.Epsilon && dif - 180.0f >= -float.Epsilon) ) 
				{
					bottom++;
				}
			}

			if (bottom > 0) 
			{
				Vector3 pos = transform.localPosition;
				// Tiles stand on height 0, so a tile's scale.y is its top, and the ball is placed
				// one scaled radius above that.
				pos.y = tileY + GetComponent<SphereCollider> ().radius * transform.localScale.y;
				transform.localPosition = pos;

				TileData data = col.GetComponent<TileData> ();
				if ( null != data )
				{
					if (data.m_Color != m_CurrentColor) 
					{
						Singleton<TheGame>.Instance.GameOver ();
					} 
					else if (data.m_AlreadyHitByBall == false) 
					{
						data.m_AlreadyHitByBall = true;
						// Tile number 0, the starting tile, never scores.
						if (data.m_NbTile > 0)
							m_CurrentScore++;
					}
				}
			} 
			else 
			{
				Singleton<TheGame>.Instance.GameOver ();
			}
		}
	}

	void OnCollisionExit( Collision _Collision )
	{
		GameObject col = _Collision.collider.gameObject;
		if (col.tag == "Ground") 
		{
			// Leaving a tile other than the one under the ball keeps the ball grounded.
			if (m_Grounded && m_CurrentTile == col)
				m_Grounded = false;
		}
	}

	void	ApplyForces()
	{
		// Gravity is scaled by deltaTime*60, so it is -0.8 per frame at 60 fps, about -48 units
		// per second squared. While grounded, any downward speed is cut to 0.
		m_BallForce.y += GRAVITY * Time.deltaTime * 60.0f;

		if (m_Grounded && m_BallForce.y < 0.0f)
			m_BallForce.y = 0.0f;

		m_BallForce.x = m_Speed;

		Vector3 pos = transform.localPosition;
		pos += m_BallForce * Time.deltaTime;
		transform.localPosition = pos;

		Vector3 rot = transform.localEulerAngles;
		// Spins the ball about z at 180 degrees per unit of speed each second, which is 828
		// degrees per second at a speed of 4.6.
		rot.z += -m_Speed * Time.deltaTime * 180.0f;
		transform.localEulerAngles = rot;
	}

	void	ApplyColor()
	{
		MeshRenderer mr = GetComponent<MeshRenderer> ();
		if (null != mr) 
			mr.material.color = Globals.GAMEPLAYCOLORS[m_CurrentColor];
		TrailRenderer	tr = GetComponentInChildren<TrailRenderer> ();
		if (null != tr) 
			tr.material.color = Globals.GAMEPLAYCOLORS[m_CurrentColor];
	}

	public void	Reset()
	{
		m_Speed = 4.6f;
		m_BallForce = Vector3.zero;
		m_CurrentScore = 0;
		transform.localPosition = m_StartPos;
		transform.localEulerAngles = m_StartRot;
		transform.localScale = m_StartScale;
		m_CurrentColor = 0;
		m_Grounded = false;
		m_CurrentTile = Singleton<TheGame>.Instance.m_Level.tiles [0];
		m_State = BallState.Normal;
	}

	public void	Play()
	{
		m_CurrentColor = 0;
		m_Grounded = false;
		m_CurrentTile = Singleton<TheGame>.Instance.m_Level.tiles [0];
		m_State = BallState.Normal;
	}

	public void	Die()
	{
		m_State = BallState.Dying;

		for (int i = 0; i < m_Particles.Length; i++) 
		{
			ParticleSystem ps = m_Particles[i];
			// Particle system i takes color i, so m_Particles may hold no more entries than
			// GAMEPLAYCOLORS.
			ps.startColor = Globals.GAMEPLAYCOLORS[i];
			ps.Play();
		}

		AudioSource aus = GetComponent<AudioSource> ();
		aus.clip = m_DieSound;
		aus.Play ();
	}

	public void	Jump()
	{
		m_BallForce = s_JumpForce;
		m_Grounded = false;

		if( null != m_JumpSound )
		{
			AudioSource aus = GetComponent<AudioSource> ();
			aus.clip = m_JumpSound;
			aus.Play ();
		}
	}

	public void	SwitchColor()
	{
		// Cycles through the colors; with three colors, index 2 wraps to 0.
		m_CurrentColor ++;
		if (m_CurrentColor >= Globals.GAMEPLAYCOLORS.Length)
			m_CurrentColor = 0;

		if( null != m_ChangeColorSound )
		{
			AudioSource aus = GetComponent<AudioSource> ();
			aus.clip = m_ChangeColorSound;
			aus.Play ();
		}
	}

} // ~Ball
