// Stand-in for the AdColony SDK: every zone has a video, and showing one plays it to the end.
public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool adShown);

	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

	public static VideoFinishedDelegate OnVideoFinished;
	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	public static bool IsVideoAvailable(string zoneId)
	{
		return true;
	}

	public static bool ShowVideoAd(string zoneId)
	{
		UnityEngine.Debug.Log("AdColony: show video zone " + zoneId);
		OnVideoFinished?.Invoke(true);
		return true;
	}
}
