/*
 * Wraps the AdColony calls behind string keys: a fixed table maps "Zone1" to an interstitial zone
 * holding GlobalGameData.ADCOLONY_ZONE_ID. Handlers for finished videos go straight to
 * AdColony.OnVideoFinished.
 */
using System.Collections.Generic;

public static class ADCAdManager
{
	static Dictionary<string, ADCVideoZone> _zones = new Dictionary<string, ADCVideoZone>
	{
		{ "Zone1", new ADCVideoZone(GlobalGameData.ADCOLONY_ZONE_ID, ADCVideoZoneType.Interstitial) }
	};

	public static string GetZoneIdByKey(string key)
	{
		ADCVideoZone zone;
		// An unknown key gives an empty zone ID, which ShowVideoAdByZoneKey still passes to
		// AdColony.
		return _zones.TryGetValue(key, out zone) ? zone.zoneId : string.Empty;
	}

	public static void ShowVideoAdByZoneKey(string key)
	{
		AdColony.ShowVideoAd(GetZoneIdByKey(key));
	}

	public static void AddOnVideoFinishedMethod(AdColony.VideoFinishedDelegate method)
	{
		AdColony.OnVideoFinished += method;
	}

	public static void RemoveOnVideoFinishedMethod(AdColony.VideoFinishedDelegate method)
	{
		AdColony.OnVideoFinished -= method;
	}
}
