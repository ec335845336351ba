/*
 * Forwards analytics events to FlurryAndroid.Instance.
 */
using System.Collections.Generic;

public static class Flurry
{
	public static void LogEvent(string eventId)
	{
		FlurryAndroid.Instance.LogEvent(eventId);
	}

	public static void LogEvent(string eventId, string[] nameValuePairs)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// Reads the array as name, value pairs: {"level","3","mode"} gives level=3 and drops the
		// trailing name; a repeated name keeps its last value.
		for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
			parameters[nameValuePairs[i]] = nameValuePairs[i + 1];
		FlurryAndroid.Instance.LogEvent(eventId, parameters);
	}

	public static void LogTimedEvent(string eventId)
	{
		FlurryAndroid.Instance.LogEvent(eventId, true);
	}

	public static void EndTimedEvent(string eventId)
	{
		FlurryAndroid.Instance.EndTimedEvent(eventId);
	}
}
