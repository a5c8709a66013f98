using UnityEngine;

public class TheGame : Singleton<TheGame> 
{
	public Ball			m_Ball;
	public Level		m_Level;
	public BotPlayer	m_Bot;

	private bool		m_Demo;

	public bool		demo
	{
		get { return m_Demo; }
	}

	public Ball		ball
	{
		get { return m_Ball; }
	}

	void Start () 
	{
		NewRun (true);
	}

	void Update () 
	{
		// A click in the demo starts a game; a dead demo starts again by itself, a dead game on
		// a click.
		if (m_Demo && Input.GetMouseButtonDown (0))
			NewRun (false);
		else if (m_Ball.state == Ball.BallState.Dead && (m_Demo || Input.GetMouseButtonDown (0)))
			NewRun (m_Demo);
	}

	public void	GameOver()
	{
		if (m_Ball.state == Ball.BallState.Normal)
			m_Ball.Die ();
	}

	void	NewRun( bool _Demo )
	{
		m_Demo = _Demo;
		m_Bot.enabled = _Demo;
		m_Level.Reset ();
		m_Ball.Reset ();
		m_Ball.Play ();
		Singleton<AdManager>.Instance.CacheInterstitial ();
	}

} // ~TheGame
