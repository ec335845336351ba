/// <summary>
/// Kind of AdColony video zone; ADCAdManager's only zone is Interstitial.
/// </summary>
public enum ADCVideoZoneType { Interstitial, Rewarded }
