/*
 * Holds a zone id string paired with a zone type, both set by the constructor.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADCVideoZone
{
	public ADCVideoZoneType zoneType;
	public string zoneId = string.Empty;

	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		zoneId = newZoneId;
		zoneType = newVideoZoneType;
	}
}
