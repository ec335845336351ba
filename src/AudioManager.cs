/*
 * Keeps a named set of audio clips as child objects, one AudioItem with its own AudioSource per
 * entry of audioNames, and plays, fades, mutes and stops them by name. Init must run first; until
 * then every public method returns early with false, null, -1 or no effect. A name resolves to its
 * position in audioNames, and that position indexes both the item array and the count of live
 * one-shot copies. One-shot copies are separate tagged children that a coroutine destroys after
 * their clip length in real time, and muting follows the global game manager's flag for this
 * manager's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Selects which global mute flag this manager follows: the music flag for Music, the
    /// sound-effect flag for SoundFx.
    /// </summary>
    public enum Type { Music, SoundFx }

    public Type type = Type.SoundFx;
    public bool autoLoad;
    /// <summary>
    /// Left at "NONE", Awake logs an error; Init hands the value to each item as its folder.
    /// </summary>
    public string audioFolder = "NONE";
    public string[] audioNames;
    public int maxOneShotAudiosPerTime = 6;

    private AudioItem[] _audioItems;
    /// <summary>
    /// One live-copy counter per position in audioNames, with room for positions 0 to 99.
    /// </summary>
    private int[] _oneShotAudios = new int[100];
    private int _audioAmount;

    [SerializeField]
    private bool _initialized;
    [SerializeField]
    private bool _mute;

    /// <summary>
    /// Both properties read the global game manager on every call, so they reflect its current
    /// flags rather than a stored copy.
    /// </summary>
    public bool IsSoundTrackMuted     { get { return GlobalGameManager.Instance.globalGameData.MusicMute; } }
    public bool IsSoundFxMuted    { get { return GlobalGameManager.Instance.MuteSoundFx; } }

    private void Awake()
    {
        if (audioFolder == "NONE")
            Debug.LogError(this + ":: AudioFolder is empty");
    }

    void OnDestroy()
    {
        // Destroys the tagged one-shot objects when this manager goes away; does nothing if Init
        // never ran.
        ClearOneShotAudios();
    }

    public void Init()
    {
        // Calling Init again tears down the previous items first, so the children are rebuilt
        // instead of duplicated.
        if (_initialized)
            Dispose();

        _audioAmount = audioNames.Length;
        _audioItems = new AudioItem[_audioAmount];

        for (int i = 0; i < _audioAmount; i++)
        {
            // Each child is named after type and clip, for example "SoundFx-Click".
            GameObject itemGameObject = new GameObject(type + "-" + audioNames[i]);
            AudioItem item = itemGameObject.AddComponent<AudioItem>();

            item.Name = audioNames[i];
            item.index = i;
            item.folder = audioFolder;
            item.source = itemGameObject.AddComponent<AudioSource>();

            if (autoLoad)
                item.LoadAudioClip();

            // Without autoLoad the clip is normally still null here, so the item starts as
            // Stopped; a loaded clip marks it Loaded.
            item.State = item.clip == null ? AudioItem.state.Stopped : AudioItem.state.Loaded;

            _audioItems[i] = item;

            itemGameObject.transform.parent = transform;
        }

        _initialized = true;

        // MuteAllSounds returns early unless _initialized is already true, so the global mute can
        // only be applied after the flag is set above.
        MuteAllSounds(type == Type.SoundFx ? IsSoundFxMuted : IsSoundTrackMuted);
    }

    private bool CheckInitialization()
    {
        return _initialized;
    }

    public bool IsPlaying(string audioName)
    {
        if (CheckInitialization() == false)
            return false;

        // Fading counts as playing, so a sound that is fading out still reports true.
        return GetAudioItemByName(audioName).State == AudioItem.state.Playing || GetAudioItemByName(audioName).State == AudioItem.state.Fading;
    }

    public void StopAllSounds()
    {
        if (!CheckInitialization())
            return;

        for (int i = 0; i < _audioAmount; i++)
        {
            // Unity's implicit bool test skips slots that are null or whose object was destroyed.
            if (_audioItems[i])
                _audioItems[i].Stop();
        }

    }

    public void MuteAllSounds(bool mute = true)
    {
        if (!CheckInitialization())
            return;

        _mute = mute;

        for (int i = 0; i < _audioAmount; i++)
        {
            if (_audioItems[i])
                _audioItems[i].Mute(mute);
        }
    }

    public AudioItem FadeVolume(string audioName, float volume, float lerpFactor = 0.05f, bool autoStop = false)
    {
        if (!CheckInitialization())
            return null;

        AudioItem item = GetAudioItemByName(audioName);

        if (item != null)
            return item.FadeVolume(volume, lerpFactor, autoStop);

        return null;
    }

    public void SetVolume(string audioName, float volume)
    {
        if (!CheckInitialization())
            return;

        AudioItem item = GetAudioItemByName(audioName);
        // StopCoroutine with a string stops coroutines started on the item under that name, so
        // they stop running alongside the volume set directly below.
        item.StopCoroutine("ChangeStateToStopped");
        item.StopCoroutine("VolumeFader");
        item.Volume = volume;
    }

	public void PlayOneShotAudio(string audioName, Vector3 position, float volume = 1, bool autoDispose = false, float pitch = 1, float pan = 0)
    {
        if (!CheckInitialization())
            return;

        int audioIndex = GetAudioIndexByName(audioName);

        // A new copy starts while the live count is below maxOneShotAudiosPerTime. With the
        // default of 6, up to 6 copies can overlap.
        if (_oneShotAudios[audioIndex] < maxOneShotAudiosPerTime)
        {
            AudioItem item = GetAudioItemByName(audioName);
            // The item's mute is refreshed from the global flag even when no copy is created
            // because sound is muted.
            item.Mute(type == Type.SoundFx ? IsSoundFxMuted : IsSoundTrackMuted);

            if (!(type == Type.SoundFx ? IsSoundFxMuted : IsSoundTrackMuted))
            {
                // Incremented before naming, so the third live copy of "Click" is named
                // "Audio_Click_3".
                _oneShotAudios[audioIndex]++;

                GameObject audioGameObject = new GameObject("Audio_" + audioName + "_" + _oneShotAudios[audioIndex]);
                // The tag is how ClearOneShotAudios finds these copies.
                audioGameObject.tag = StructureTags.CUSTOM_ONE_SHOT_AUDIO_TAG;
                audioGameObject.transform.position = position;
                audioGameObject.transform.parent = transform;
                AudioSource itemSource = audioGameObject.AddComponent<AudioSource>();
                itemSource.clip = item.clip;
                itemSource.volume = volume;
                itemSource.pitch = pitch;
                itemSource.playOnAwake = false;
                itemSource.panStereo = pan;
                itemSource.Play();
                // The copy has its own AudioSource, so the item's source is left untouched;
                // removal is scheduled after the clip's length.
                StartCoroutine(DisposeOneShotAudio(audioGameObject, audioIndex, itemSource.clip.length));
            }

            // Runs whenever the copy limit was not reached, muted or not.
            if (autoDispose)
                item.AutoDispose();
        }
    }

    IEnumerator DisposeOneShotAudio(GameObject audioGameObject, int audioIndex, float audioLength)
    {
        if (!CheckInitialization())
            yield break;

        // Real time ignores Time.timeScale, so with timeScale at 0 copies are still released on
        // schedule.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + audioLength)
            yield return null;

        Destroy(audioGameObject);
        _oneShotAudios[audioIndex]--;
        // Clamped so the counter never goes below zero.
        _oneShotAudios[audioIndex] = _oneShotAudios[audioIndex] < 0 ? 0 : _oneShotAudios[audioIndex];
    }

    public void ClearOneShotAudios()
    {
        if (!CheckInitialization())
            return;

        // FindGameObjectsWithTag searches the whole scene, so active tagged copies from every
        // manager are destroyed, not only this one's.
        FTools.DestroyItemsIn(GameObject.FindGameObjectsWithTag(StructureTags.CUSTOM_ONE_SHOT_AUDIO_TAG), false);
    }

    public void PlayAudiosInQueue(string firstAudioName, string secondAudioName, float volume = 1, bool secondAudioLoop = false)
    {
        if (!CheckInitialization())
            return;

        AudioItem item1 = GetAudioItemByName(firstAudioName);
        AudioItem item2 = GetAudioItemByName(secondAudioName);
        // Both clips share one volume; only the second loops.
        item1.Volume = item2.Volume = volume;
        item2.Loop = secondAudioLoop;

        item1.Mute(type == Type.SoundFx ? IsSoundFxMuted : IsSoundTrackMuted);
        item2.Mute(type == Type.SoundFx ? IsSoundFxMuted : IsSoundTrackMuted);

        item1.Play(0f);
        // The second item's delay is the first clip's length, so a 2.5 second first clip makes the
        // second start after 2.5 seconds.
        item2.Play(item1.clip.length);
    }

    public AudioItem PlayAudio(string audioName, bool loop = false, float volume = 1f, float delay = 0, float pitch = 1)
    {
        if (!CheckInitialization())
            return null;

        AudioItem item = GetAudioItemByName(audioName);
        item.Volume = volume;
        item.Loop = loop;
        item.source.pitch = pitch;
        item.Play(delay);
        // Mute is applied after Play, from the global flag for this manager's type.
        item.Mute(type == Type.SoundFx ? IsSoundFxMuted : IsSoundTrackMuted);
        return item;
    }

    public void StopAudio(string audioName)
    {
        if (!CheckInitialization())
            return;

        GetAudioItemByName(audioName).Stop();
    }

    public void PauseAudio(string audioName)
    {
        if (!CheckInitialization())
            return;

        GetAudioItemByName(audioName).Pause();
    }

    public void MuteAudio(string audioName, bool mute = true)
    {
        if (!CheckInitialization())
            return;

        GetAudioItemByName(audioName).Mute(mute);
    }

    public int GetAudioIndexByName(string audioName)
    {
        if (!CheckInitialization())
            return -1;

        // The result is also the index into _audioItems and _oneShotAudios, since both follow
        // audioNames' order.
        int itemIndex = FTools.IndexOf(audioNames, audioName);

        if (itemIndex == -1)
            Debug.LogError(audioName + " : Not found in the AudioNames Array");

        return itemIndex;
    }

    public AudioItem GetAudioItemByName(string audioName)
    {
        if (!CheckInitialization())
            return null;

        int itemIndex = GetAudioIndexByName(audioName);

        if (itemIndex != -1)
            return _audioItems[itemIndex] ? _audioItems[itemIndex].ReadyItem() : null;

        return null;
    }

    public void DisposeAudio(string audioName)
    {
        if (!CheckInitialization())
            return;

        int itemIndex = GetAudioIndexByName(audioName);

        if (itemIndex != -1)
        {
            _audioItems[itemIndex].Dispose();
        }
    }

    public void Dispose()
    {
        // Logged before the initialization check, so it also appears when there is nothing to
        // dispose.
        Debug.Log("DISPOSING AUDIO MANAGER " + gameObject.name);

        if (!CheckInitialization())
            return;

        // Each item is disposed, its child destroyed and its slot cleared; Init allocates a fresh
        // array on its next run.
        for (int i = 0; i < _audioAmount; i++)
        {
            _audioItems[i].Dispose();
            Destroy(_audioItems[i].gameObject);
            _audioItems[i] = null;
        }

        _initialized = false;

        // Lets Unity release assets that were referenced only by the destroyed items.
        Resources.UnloadUnusedAssets();
    }
}
