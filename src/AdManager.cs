/*
 * Puts three interstitial ad networks behind one interface and rotates between them. AdManager
 * builds the providers in Start in the same order as its AdProvider enum, so an enum value doubles
 * as a list index, and then asks each provider to load an ad. ShowInterstitial shows the current
 * provider's ad, picks a different provider at random for next time, and starts a cooldown that
 * Update counts down each frame. Ads are therefore at least minimumSecondsBetweenInterstitial
 * apart.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IAdProvider
{
	void   CacheInterstitial();
	void   ShowInterstitial();
	bool   IsInterstitialReady();
}

public class ChartboostProvider : IAdProvider
{
	bool	m_AutoCache = false;

	/// <summary>
	/// Auto-caching is set before Create. With it off, CacheInterstitial has to request the default
	/// location ad explicitly.
	/// </summary>
	public ChartboostProvider()
	{
		ChartboostSDK.Chartboost.setAutoCacheAds(m_AutoCache);
		ChartboostSDK.Chartboost.Create();
	}

	public void CacheInterstitial()
	{
		if (m_AutoCache)
			return;

		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}

	public void ShowInterstitial()
	{
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
	}

	public bool IsInterstitialReady()
	{
		return ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default);
	}
}

public class AdmobProvider : IAdProvider
{
	GoogleMobileAds.Api.InterstitialAd m_Interstitial = null;

	public AdmobProvider()
	{
	}

	/// <summary>
	/// Each call destroys the previous ad object and starts loading a fresh one, so calling it
	/// during a load replaces that load.
	/// </summary>
	public void CacheInterstitial()
	{
		if (m_Interstitial != null)
			m_Interstitial.Destroy ();
		m_Interstitial = new GoogleMobileAds.Api.InterstitialAd (Globals.ADMOB_INTER_ID);
		GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder ();
		builder.AddTestDevice ("YOUR_TEST_DEVICE_ID");
		m_Interstitial.LoadAd (builder.Build ());
	}

	public void ShowInterstitial()
	{
		if (m_Interstitial != null)
			if (m_Interstitial.IsLoaded())
				m_Interstitial.Show();
	}

	public bool IsInterstitialReady()
	{
		if (m_Interstitial == null)
			return false;
		return m_Interstitial.IsLoaded ();
	}
}

public class AdcolonyProvider : IAdProvider
{
	bool	m_AutoCache = true;
	
	public AdcolonyProvider()
	{
		AdColony.Configure (Application.version, Globals.ADCOLONY_APP_ID, new string[] { Globals.ADCOLONY_INTER_ZONE });
	}

	/// <summary>
	/// Does nothing; the only AdColony setup is the zone passed to Configure in the constructor.
	/// </summary>
	public void CacheInterstitial()
	{
	}

	public void ShowInterstitial()
	{
		AdColony.ShowVideoAd (Globals.ADCOLONY_INTER_ZONE);
	}

	public bool IsInterstitialReady()
	{
		return AdColony.IsVideoAvailable (Globals.ADCOLONY_INTER_ZONE);
	}
}

public class AdManager : Singleton<AdManager> 
{
	/// <summary>
	/// Index i holds the provider for AdProvider value i, and Start must run before any other
	/// method touches this list.
	/// </summary>
	private List<IAdProvider>		m_Providers;

	/// <summary>
	/// Seconds left before another ad may show, where zero or less means an ad is allowed. It keeps
	/// falling below zero while idle.
	/// </summary>
	private float				m_InterstitialCD;
	private float				m_MiniumSecondsBetweenInterstitial = 90.0f;

	enum AdProvider
	{
		CHARTBOOST = 0,
		ADMOB,
		ADCOLONY,
		COUNT
	}
	private AdProvider				m_CurrentProvider;
	private List<AdProvider>	m_ProviderRandomizer = new List<AdProvider> ();

	public float	minimumSecondsBetweenInterstitial
	{
		get { return m_MiniumSecondsBetweenInterstitial; }
		set { m_MiniumSecondsBetweenInterstitial = value; }
	}

	void Start () 
	{
		m_Providers = new List<IAdProvider> ();
		m_Providers.Add (new ChartboostProvider ());
		m_Providers.Add (new AdmobProvider ());
		m_Providers.Add (new AdcolonyProvider ());

		m_CurrentProvider = AdProvider.CHARTBOOST;
		m_InterstitialCD = 0.0f;
		CacheInterstitial ();
	}

	/// <summary>
	/// Only providers that report no ready ad are asked to load, so an ad that is already loaded is
	/// kept.
	/// </summary>
	public void CacheInterstitial()
	{
		foreach (IAdProvider prov in m_Providers)
			if (prov.IsInterstitialReady () == false)
				prov.CacheInterstitial ();
	}

	public void ShowInterstitial()
	{
		if (m_InterstitialCD > 0.0f)
			return;

		IAdProvider provider = null;
		if ((int)m_CurrentProvider < m_Providers.Count)
			provider = m_Providers[ (int)m_CurrentProvider ];

		if (provider == null)
			for (int i = 0; i < m_Providers.Count; i++)
				if (m_Providers [i].IsInterstitialReady ()) 
				{
					m_CurrentProvider = (AdProvider)i;
					provider = m_Providers [i];
					break;
				}

		if (provider != null) 
		{
			provider.ShowInterstitial ();

			// Lists every provider except the one just used and picks from that list, so the same
			// network never shows twice in a row. For example, after ADMOB (1) the pick is
			// CHARTBOOST or ADCOLONY with even odds.
			m_ProviderRandomizer.Clear();
			for (int i = 0; i < (int)AdProvider.COUNT; i++)
				if (i != (int)m_CurrentProvider)
					m_ProviderRandomizer.Add ((AdProvider)i);
			m_CurrentProvider = m_ProviderRandomizer[ Random.Range(0, m_ProviderRandomizer.Count)];

			m_InterstitialCD = m_MiniumSecondsBetweenInterstitial;
		}
	}

	void Update () 
	{
		m_InterstitialCD -= Time.deltaTime;
	}

	/// <summary>
	/// Reports only on the provider next in rotation, not on whether any other provider is ready.
	/// </summary>
	public bool IsInterstitialReady()
	{
		IAdProvider provider = null;
		if ((int)m_CurrentProvider < m_Providers.Count)
			provider = m_Providers[ (int)m_CurrentProvider ];

		if (provider == null)
			return false;
		return provider.IsInterstitialReady ();
	}
} // AdManager
