// Stand-in for the AdColony ad SDK (no ad network is reached): configured zones are ready by
// themselves; showing a ready zone's video prints a line.
using System;
using System.Collections.Generic;

public static class AdColony
{
	private static List<string>	s_Zones = new List<string> ();

	public static void Configure( string _AppVersion, string _AppId, params string[] _ZoneIds )
	{
		s_Zones.AddRange (_ZoneIds);
	}

	public static bool IsVideoAvailable( string _ZoneId )
	{
		return s_Zones.Contains (_ZoneId);
	}

	public static void ShowVideoAd( string _ZoneId )
	{
		if (IsVideoAvailable (_ZoneId))
			Console.WriteLine ("Ad shown: AdColony video");
	}
} // ~AdColony
