/*
 * Holds game-wide settings and player data on a Unity component. Most properties are stored in
 * PlayerPrefs under a key equal to the property name. Each getter reads PlayerPrefs with a
 * default, and each setter writes the value straight back, so values survive restarts and every
 * reader sees the latest stored value. Booleans are stored as the ints 1 and 0. The record setters
 * also update the matching "last" value. The user image, friends, profile, scores and friend
 * images live only in memory.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GlobalGameData : MonoBehaviour
{

    public const bool DEBUG=false;

    public const string ADCOLONY_ZONE_ID ="YOUR_ADCOLONY_ZONE_ID";

    public const string MOPUB_BANNER_AD_UNIT="YOUR_MOPUB_BANNER_AD_UNIT";
    public const string MOPUB_FULLSCREEN_AD_UNIT="YOUR_MOPUB_FULLSCREEN_AD_UNIT";
    public const string MOPUB_REWARDED_VIDEO_AD_UNIT="YOUR_MOPUB_REWARDED_VIDEO_AD_UNIT";

    public const string UNITY_ANALYTICS_PROJECT_ID="YOUR_UNITY_ANALYTICS_PROJECT_ID";

    public const string FACEBOOK_APP_ID="YOUR_FACEBOOK_APP_ID";

    public const string FLURRY_IOS_TEST_KEY="";
    public const string FLURRY_ANDROID_TEST_KEY="";

    public const string FLURRY_IOS_KEY="XX";
    public const string FLURRY_ANDROID_KEY="YOUR_FLURRY_ANDROID_KEY";

    public const float MUSIC_VOLUME=0.1f;
    public const float LOW_MUSIC_VOLUME=0.05f;
    public const float SOUND_FX_VOLUME=1f;


    /// <summary>
    /// Oscillator.StartOscillator reads this flag when its CheckForLowPerformanceBlock is set, and
    /// a true value keeps the oscillator from starting.
    /// </summary>
    public bool lowPerformance = false;
    /// <summary>
    /// These serialized fields only mirror the last value passed to their property setters. The
    /// getters read PlayerPrefs, so editing a field in the Inspector does not change what the game
    /// reads.
    /// </summary>
    [SerializeField]
    private int _gameMode = 0;
    [SerializeField]
    private int _firstPlayer = 0;
    [SerializeField]
    private bool _hasActiveMatch = false;
    [SerializeField]
    private bool _musicMute = false;
    [SerializeField]
    private bool _soundFXMute = false;
    private Texture _userImage = null;
    public int frameRate=30;

    public List<object> friends=null;
    public Dictionary<string, string> profile=null;
    public List<object> scores=null;

    public Dictionary<string, Texture> friendImages = new Dictionary<string, Texture>();

    /// <summary>
    /// Unlike the PlayerPrefs-backed properties, this is not persisted, so it is null after each
    /// launch until something assigns it.
    /// </summary>
    public Texture userImage
    {
        get
        {
            return _userImage;
        }
        set
        {
            _userImage = value;
        }
    }

    public int WinnerPlayerIndex
    {
        //0=user, 1 opponent
        get
        {
            // Returns -1 when no value has been stored yet, which is neither index.
            return PlayerPrefs.GetInt("WinnerPlayerIndex",-1);
        }
        set
        {
            PlayerPrefs.SetInt("WinnerPlayerIndex",value);
        }
    }

    public int FirstPlayer
    {
        get
        {
            return PlayerPrefs.GetInt("FirstPlayer",0);
        }
        set
        {
            _firstPlayer=value;
            PlayerPrefs.SetInt("FirstPlayer",value);
        }
    }

    public int GameMode
    {
        get
        {
            return PlayerPrefs.GetInt("GameMode",0);
        }
        set
        {
            _gameMode=value;
            PlayerPrefs.SetInt("GameMode",value);
        }
    }

    public bool HasActiveMatch
    {
        get
        {
            // A stored 1 reads as true; 0, a missing key or any other int reads as false.
            return (PlayerPrefs.GetInt("HasActiveMatch",0)==1);
        }
        set
        {
            _hasActiveMatch =value;
            PlayerPrefs.SetInt("HasActiveMatch",value?1:0);
        }
    }

    public bool FBInstallRecorded
    {
        //used for logging instalation
        get
        {
            return (PlayerPrefs.GetInt("FBInstallRecorded",0)==1);
        }
        set
        {
            PlayerPrefs.SetInt("FBInstallRecorded",value?1:0);
        }
    }

    public int LastBonusPoints
    {
        get
        {
            return PlayerPrefs.GetInt("LastBonusPoints",0);
        }
        set
        {
            PlayerPrefs.SetInt("LastBonusPoints",value);
        }
    }

    public int LastWinSeconds
    {
        get
        {
            return PlayerPrefs.GetInt("LastWinSeconds",0);
        }
        set
        {
            PlayerPrefs.SetInt("LastWinSeconds",value);
        }
    }

    public int LastPoints
    {
        get
        {
            return PlayerPrefs.GetInt("LastPoints",0);
        }
        set
        {
            PlayerPrefs.SetInt("LastPoints",value);
        }
    }

    public int RecordPoints
    {
        get
        {
            return PlayerPrefs.GetInt("RecordPoints",0);
        }
        // Always stores the value as LastPoints. The record is replaced when it is still 0
        // (treated as unset) or the new value is higher. For example, with a record of 120,
        // setting 90 keeps 120, and setting 150 stores 150.
        set
        {
            LastPoints=value;
            int record=PlayerPrefs.GetInt("RecordPoints",0);
            if(record==0 || value>record)
            {
                PlayerPrefs.SetInt("RecordPoints",value);
            }
        }
    }

    public int RecordWinSeconds
    {
        get
        {
            return PlayerPrefs.GetInt("RecordWinSeconds",0);
        }
        // Lower is better here, with 0 meaning no record yet. For example, with a record of 45
        // seconds, setting 38 stores 38, and setting 60 keeps 45; LastWinSeconds takes the new
        // value either way.
        set
        {
            LastWinSeconds=value;
            int record=PlayerPrefs.GetInt("RecordWinSeconds",0);
            //if come from lower value
            if(record==0 || value<record)
            {
                PlayerPrefs.SetInt("RecordWinSeconds",value);
            }
        }
    }

    public int PlayedTimes
    {
        get
        {
            return PlayerPrefs.GetInt("PlayedTimes",0);
        }
        set
        {
            PlayerPrefs.SetInt("PlayedTimes",value);
        }
    }

    public int WinTimes
    {
        get
        {
            return PlayerPrefs.GetInt("WinTimes",0);
        }
        set
        {
            PlayerPrefs.SetInt("WinTimes",value);
        }
    }

    public string UserFacebookID
    {
        get
        {
            return PlayerPrefs.GetString("UserFacebookID",string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("UserFacebookID",value);
        }
    }

    public string UserName
    {
        get
        {
            return PlayerPrefs.GetString("UserName",string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("UserName",value);
        }
    }

    public string UserEmail
    {
        get
        {
            // The email is lower-cased both when written and when read, so comparisons ignore
            // case. The setter needs a non-null value because it calls ToLower on it.
            return PlayerPrefs.GetString("UserEmail",string.Empty).ToLower();
        }
        set
        {
            PlayerPrefs.SetString("UserEmail",value.ToLower());
        }
    }

    public string UserGender
    {
        get
        {
            return PlayerPrefs.GetString("UserGender",string.Empty).ToLower();
        }
        set
        {
            // Only "m" or "f", in either case, is stored in lower case. Any other value is ignored
            // and the previous gender stays.
            if(value.ToLower()=="m" || value.ToLower()=="f")
            {
                PlayerPrefs.SetString("UserGender",value.ToLower());
            }
        }
    }

    public bool UserIsMale
    {
        get
        {
            // Also false when no gender has been stored, since the empty default is not "m".
            return UserGender=="m";
        }
        set
        {
            UserGender=(value)?"m":"f";
        }
    }

    public bool SoundFxMute
    {
        get
        {
            return (PlayerPrefs.GetInt("SoundFxMute",0)==1);
        }
        set
        {
            _soundFXMute=value;
            PlayerPrefs.SetInt("SoundFxMute",value?1:0);
        }
    }

    public bool MusicMute
    {
        get
        {
            return (PlayerPrefs.GetInt("MusicMute",0)==1);
        }
        set
        {
            _musicMute=value;
            PlayerPrefs.SetInt("MusicMute",value?1:0);
        }
    }


}
