// Stand-in for the Google Mobile Ads (AdMob) SDK (no ad network is reached): loading makes an
// interstitial ready; showing a ready one prints a line and uses it up.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice( string _DeviceId )
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest ();
			}
		} // ~Builder
	} // ~AdRequest

	public class InterstitialAd
	{
		private bool	m_Loaded;

		public InterstitialAd( string _AdUnitId )
		{
		}

		public void LoadAd( AdRequest _Request )
		{
			m_Loaded = true;
		}

		public bool IsLoaded()
		{
			return m_Loaded;
		}

		public void Show()
		{
			if (m_Loaded)
				Console.WriteLine ("Ad shown: AdMob interstitial");
			m_Loaded = false;
		}

		public void Destroy()
		{
			m_Loaded = false;
		}
	} // ~InterstitialAd
}
