/*
 * Scene-wide manager reached through Instance. Awake starts a Flurry session and initializes the
 * sound effects, so globalGameData and soundFx must be set before it wakes. MuteAll stores both
 * mute flags and mutes every sound.
 */
using UnityEngine;

public class GlobalGameManager : MonoBehaviour
{
	public static GlobalGameManager Instance;

	public GlobalGameData globalGameData;
	public NoAdsIAPManager noAdsIAPManager;
	public AudioManager soundFx;

	public bool MuteMusic { get { return globalGameData.MusicMute; } }
	public bool MuteSoundFx { get { return globalGameData.SoundFxMute; } }

	void Awake()
	{
		Instance = this;
		FlurryAndroid.Instance.Init(GlobalGameData.FLURRY_ANDROID_KEY);
		FlurryAndroid.Instance.StartSession();
		soundFx.Init();
	}

	public void MuteAll(bool mute)
	{
		globalGameData.MusicMute = mute;
		globalGameData.SoundFxMute = mute;
		soundFx.MuteAllSounds(mute);
	}
}
