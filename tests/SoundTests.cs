/*
 * Checks AudioManager, reached through GlobalGameManager's soundFx, across several actions. A
 * sound stops by itself after its clip length, and it can be stopped, paused, faded and muted by
 * name. A one-shot plays on a copy tagged CustomOneShotAudio that is removed when its clip ends.
 * The audio toggle mutes every scene sound, and that choice survives a reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests : TestWorld
{
	[Fact]
	public void AudioManagerPlaysStopsPausesFadesMutesAndPlaysOneShotCopies()
	{
		LoadScene();
		AudioManager sound = GlobalGameManager.Instance.soundFx;

		AudioItem coin = sound.PlayAudio("Coin");
		Assert.Equal(AudioItem.state.Playing, coin.State);
		Assert.True(coin.source.isPlaying);
		// The plain call lets the sound stop by itself once its clip has played, and 0.1 s is
		// added as margin.
		Run(coin.clip.length + 0.1f);
		Assert.Equal(AudioItem.state.Stopped, coin.State);
		Assert.False(coin.source.isPlaying);

		AudioItem brick = sound.PlayAudio("Brick", true);
		sound.StopAudio("Brick");
		Assert.Equal(AudioItem.state.Stopped, brick.State);
		Assert.False(brick.source.isPlaying);

		AudioItem fall = sound.PlayAudio("Fall", true);
		sound.PauseAudio("Fall");
		Assert.Equal(AudioItem.state.Paused, fall.State);
		Assert.False(fall.source.isPlaying);

		AudioItem smash = sound.PlayAudio("Smash", true);
		sound.FadeVolume("Smash", 0.2f, 0.5f);
		Assert.Equal(AudioItem.state.Fading, smash.State);
		Assert.InRange(smash.Volume, 0.21f, 0.99f);
		Assert.True(RunUntil(() => smash.State == AudioItem.state.Playing, 1));
		Assert.Equal(0.2f, smash.Volume);
		// The trailing true also stops the source once the fade reaches 0.
		sound.FadeVolume("Smash", 0, 0.5f, true);
		Assert.True(RunUntil(() => smash.State == AudioItem.state.Stopped, 1));
		Assert.Equal(0f, smash.Volume);
		Assert.False(smash.source.isPlaying);

		sound.MuteAudio("Coin");
		Assert.True(coin.source.mute);
		sound.MuteAudio("Coin", false);
		Assert.False(coin.source.mute);

		sound.PlayOneShotAudio("Explosion", Vector3.zero, 0.5f);
		GameObject copy = Assert.Single(GameObject.FindGameObjectsWithTag("CustomOneShotAudio"));
		AudioSource source = copy.GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.Equal(0.5f, source.volume);
		Assert.Same(sound.GetAudioItemByName("Explosion").clip, source.clip);
		// The copy must still exist just before the clip ends and be gone 0.1 s later.
		Run(source.clip.length - 0.06f);
		Assert.True(copy);
		Run(0.1f);
		Assert.False(copy);

		AudioManager loaded = new GameObject("Loaded").AddComponent<AudioManager>();
		loaded.audioFolder = "Sounds";
		loaded.audioNames = new[] { "Coin" };
		loaded.autoLoad = true;
		loaded.Init();
		Assert.False(loaded.IsPlaying("Coin"));
		// A second Init after Dispose must load again without starting playback.
		loaded.Dispose();
		loaded.Init();
		Assert.False(loaded.IsPlaying("Coin"));
	}

	[Fact]
	public void AudioToggleMutesAllSoundAndTheChoiceIsKept()
	{
		LoadScene();
		Run(0.02f);
		Assert.False(scene.Get<Toggle>("AudioToggle").isOn);
		AssertMuted(false);

		scene.Get<Toggle>("AudioToggle").Click();
		AssertMuted(true);
		AudioManager sound = GlobalGameManager.Instance.soundFx;
		Assert.True(sound.PlayAudio("Coin").source.mute);
		sound.PlayOneShotAudio("Coin", Vector3.zero);
		// While muted, a one-shot makes no copy at all.
		Assert.Empty(GameObject.FindGameObjectsWithTag("CustomOneShotAudio"));

		FrameLoop.Reset();
		// Reloads from the saved file, so the toggle must come back on and everything muted.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		LoadScene();
		Run(0.02f);
		Assert.True(scene.Get<Toggle>("AudioToggle").isOn);
		AssertMuted(true);

		scene.Get<Toggle>("AudioToggle").Click();
		AssertMuted(false);
	}

	void AssertMuted(bool muted)
	{
		Assert.Equal(muted, GlobalGameManager.Instance.MuteMusic);
		Assert.Equal(muted, GlobalGameManager.Instance.MuteSoundFx);
		foreach (string name in GameScene.SOUNDS)
		{
			Assert.Equal(muted, GlobalGameManager.Instance.soundFx.GetAudioItemByName(name).source.mute);
		}
	}
}
