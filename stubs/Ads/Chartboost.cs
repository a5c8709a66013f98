// Stand-in for the Chartboost ad SDK (no ad network is reached): caching makes an interstitial
// ready; showing a ready one prints a line and uses it up.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation	Default = new CBLocation ();
	} // ~CBLocation

	public static class Chartboost
	{
		private static HashSet<CBLocation>	s_Cached = new HashSet<CBLocation> ();

		public static void setAutoCacheAds( bool _AutoCache )
		{
		}

		public static void Create()
		{
		}

		public static void cacheInterstitial( CBLocation _Location )
		{
			s_Cached.Add (_Location);
		}

		public static bool hasInterstitial( CBLocation _Location )
		{
			return s_Cached.Contains (_Location);
		}

		public static void showInterstitial( CBLocation _Location )
		{
			if (s_Cached.Remove (_Location))
				Console.WriteLine ("Ad shown: Chartboost interstitial");
		}
	} // ~Chartboost
}
