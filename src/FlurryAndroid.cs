/*
 * Drives the Flurry analytics agent on Android by calling its Java static methods through Unity's
 * JNI bridge. A lazily created singleton holds the Java class handles and the current Unity
 * activity, which Init fetches once along with the agent's init call. Every other method checks
 * that Init has run and silently does nothing otherwise, so calls made too early are dropped
 * rather than failing. Event parameters are copied into a Java HashMap of strings before being
 * passed to logEvent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class FlurryAndroid
{
    /// <summary>
    /// Numbers six event-record outcomes from 0 to 5 in declaration order, with FlurryEventFailed
    /// at 0.
    /// </summary>
    public enum FlurryEventRecordStatusTranslated
    {
        FlurryEventFailed = 0,
        FlurryEventRecorded,
        FlurryEventUniqueCountExceeded,
        FlurryEventParamsCountExceeded,
        FlurryEventLogCountExceeded,
        FlurryEventLoggingDelayed
    };

    private static FlurryAndroid _instance;
    /// <summary>
    /// Created on first access and kept in the static field from then on.
    /// </summary>
    public static FlurryAndroid Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FlurryAndroid();
            }
            return _instance;
        }
    }

    private bool _initialized = false;
    private string _flurryAppID;

    private AndroidJavaClass flurryAgent;
    private AndroidJavaClass unityPlayer;
    private AndroidJavaClass flurryGenderContants;
    private AndroidJavaClass flurryEventRecordStatus;
    private AndroidJavaObject currentActivity;

    public void Init(string flurryAppID)
    {
        // A second Init is ignored, even with a different app ID, so the first ID stays in use.
        if (_initialized)
            return;

        _initialized = true;

        _flurryAppID = flurryAppID;
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        flurryAgent = new AndroidJavaClass("com.flurry.android.FlurryAgent");
        flurryGenderContants = new AndroidJavaClass("com.flurry.android.Constants");
        flurryEventRecordStatus = new AndroidJavaClass("com.flurry.android.FlurryEventRecordStatus");
        // currentActivity is the static field on Unity's player class holding the running
        // activity; init and the session calls need it.
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        flurryAgent.CallStatic("init", currentActivity, flurryAppID);
    }

    public void StartSession()
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("onStartSession", currentActivity);
        }
    }

    public void ResumeSession()
    {
        if (_initialized)
        {
            if (!string.IsNullOrEmpty(_flurryAppID))
            {
                // Uses the overload that also passes the stored app ID, and skips the call when
                // Init was given a null or empty ID.
                flurryAgent.CallStatic("onStartSession", currentActivity, _flurryAppID);
            }
        }
    }

    public void EndSession()
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("onEndSession", currentActivity);
        }
    }

    public void SetDebugLogEnabled(bool enabled)
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("setLogEnabled", enabled);
        }
    }

    public void SetLogLevel(int logLevel)
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("setLogLevel", logLevel);
        }
    }

    public void SetEventLoggingEnabled(bool enabled)
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("setLogEvents", enabled);
        }
    }

    public void SetContinueSessionMillis(long milliseconds)
    {
        if (_initialized)
        {
            // A C# long is passed as a Java long argument.
            flurryAgent.CallStatic("setContinueSessionMillis", milliseconds);
        }
    }

    public void LogError(string errorId, string message, string errorClass)
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("onError", errorId, message, errorClass);
        }
    }

    public void LogPageView()
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("onPageView");
        }
    }

    public void SetUserID(string userId)
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("setUserId", userId);
        }
    }

    public void SetAge(int age)
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("setAge", age);
        }
    }

    public void SetGender(string gender)
    {
        if (_initialized)
        {
            // Only the exact string "m" selects MALE; any other value, including "M" or null,
            // selects FEMALE.
            flurryAgent.CallStatic("setGender", gender == "m" ? flurryGenderContants.GetStatic<byte>("MALE") : flurryGenderContants.GetStatic<byte>("FEMALE"));
        }
    }

    public void SetReportLocation(bool reportLocation)
    {
        if (_initialized)
        {
            flurryAgent.CallStatic("setReportLocation", reportLocation);
        }
    }

    public void LogEvent(string eventId)
    {
        if (_initialized)
        {
            // The generic CallStatic matches logEvent's object return type; the returned object is
            // discarded.
            flurryAgent.CallStatic<AndroidJavaObject>("logEvent", eventId);
        }
    }

    public void LogEvent(string eventId, bool timed)
    {
        if (_initialized)
        {
            flurryAgent.CallStatic<AndroidJavaObject>("logEvent", eventId, timed);
        }
    }

    public void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false)
    {
        if (!_initialized)
            return;

        // The using block releases the map's Java reference once logEvent has received it.
        using (AndroidJavaObject jsonMap = new AndroidJavaObject("java.util.HashMap"))
        {
            // The put method ID for HashMap.put(Object, Object) is looked up once and reused for
            // every pair.
            System.IntPtr method_Put = AndroidJNIHelper.GetMethodID(jsonMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
            // One argument array is reused, overwritten before each put call.
            object[] args = new object[2];
            // parameters must not be null; an empty dictionary still logs the event with an empty
            // map.
            foreach (KeyValuePair<string, string> kvp in parameters)
            {
                // Each key and value becomes a java.lang.String, released at the end of its
                // iteration after put has stored it in the map.
                using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                {
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                    {
                        args[0] = k;
                        args[1] = v;
                        AndroidJNI.CallObjectMethod(jsonMap.GetRawObject(), method_Put, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
            }

            // timed defaults to false, so callers that omit it log a plain event with parameters.
            flurryAgent.CallStatic<AndroidJavaObject>("logEvent", eventId, jsonMap, timed);
        }
    }

    public void EndTimedEvent(string eventId)
    {
        if (_initialized)
        {
            // Ends a timed event started by a LogEvent call with timed set to true for the same
            // eventId.
            flurryAgent.CallStatic("endTimedEvent", eventId);
        }
    }


}
