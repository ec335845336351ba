/*
 * Wraps one AudioSource whose clip is loaded on first use from Resources at folder/Name, and keeps
 * its own State beside the source's playback. Play starts a coroutine that marks the item Stopped
 * once the delay plus the clip's length has passed. FadeVolume eases the volume frame by frame,
 * and AutoDispose unloads the clip after one clip length.
 */
using System.Collections;
using UnityEngine;

public class AudioItem : MonoBehaviour
{
	public enum state { Loaded, Playing, Paused, Stopped, Fading }

	public string Name;
	public int index;
	public string folder;
	public AudioSource source;
	public AudioClip clip;

	public state State { get; set; }

	public float Volume
	{
		get { return source.volume; }
		set { source.volume = value; }
	}

	public bool Loop
	{
		get { return source.loop; }
		set { source.loop = value; }
	}

	public void LoadAudioClip()
	{
		clip = Resources.Load<AudioClip>(folder + "/" + Name);
		source.clip = clip;
		State = state.Loaded;
	}

	public AudioItem ReadyItem()
	{
		if (clip == null)
			LoadAudioClip();
		return this;
	}

	public void Play(float delay)
	{
		source.PlayDelayed(delay);
		State = state.Playing;
		StopCoroutine("ChangeStateToStopped");
		StartCoroutine(ChangeStateToStopped(delay));
	}

	public void Stop()
	{
		StopCoroutine("ChangeStateToStopped");
		source.Stop();
		State = state.Stopped;
	}

	public void Pause()
	{
		StopCoroutine("ChangeStateToStopped");
		source.Pause();
		State = state.Paused;
	}

	public void Mute(bool mute)
	{
		source.mute = mute;
	}

	public AudioItem FadeVolume(float volume, float lerpFactor, bool autoStop)
	{
		State = state.Fading;
		StopCoroutine("VolumeFader");
		StartCoroutine(VolumeFader(volume, lerpFactor, autoStop));
		return this;
	}

	public void AutoDispose()
	{
		StartCoroutine(DisposeWhenPlayed());
	}

	public void Dispose()
	{
		Stop();
		source.clip = null;
		clip = null;
	}

	IEnumerator ChangeStateToStopped(float delay)
	{
		yield return new WaitForSeconds(delay + clip.length);
		// Only a non-looping item that is still Playing or Fading becomes Stopped; a Paused one
		// stays Paused.
		if (!source.loop && (State == state.Playing || State == state.Fading))
			State = state.Stopped;
	}

	// Ends by itself once Stop, Pause or Play takes the item out of Fading.
	IEnumerator VolumeFader(float volume, float lerpFactor, bool autoStop)
	{
		// Each frame covers lerpFactor of the remaining gap. Fading from 1 to 0 with 0.5 gives
		// 0.5, then 0.25, and reaches about 0.0078 on the seventh frame, after which the volume is
		// set exactly. A factor of 0 never closes the gap.
		while (State == state.Fading && Mathf.Abs(source.volume - volume) > 0.01f)
		{
			source.volume = Mathf.Lerp(source.volume, volume, lerpFactor);
			yield return null;
		}
		if (State != state.Fading)
			yield break;
		source.volume = volume;
		if (autoStop)
			Stop();
		else
			State = state.Playing;
	}

	IEnumerator DisposeWhenPlayed()
	{
		yield return new WaitForSeconds(clip.length);
		Dispose();
	}
}
