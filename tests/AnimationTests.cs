/*
 * Drives visual components frame by frame and checks them against simulated time. ImageAnimator
 * shows its frames and then removes itself, and LogoTween fades a child Text after a delay.
 * Oscillator is checked against FTimeManager pause and scale and against the low-performance flag.
 * The spin, orbit, texture-scroll and yoyo components are checked by where they are after set
 * numbers of 0.02 s steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimationTests : TestWorld
{
	[Fact]
	public void ImageAnimatorShowsEachFrameOnceAndLogoTweenFadesAfterItsDelay()
	{
		ImageAnimator animator = new GameObject("Explosion", typeof(RectTransform)).AddComponent<ImageAnimator>();
		Sprite[] frames = { new Sprite(), new Sprite(), new Sprite() };
		animator.frames = frames;
		animator.FPS = 10;
		animator.autoStart = animator.playOnce = animator.destroyGameObjectOnComplete = true;
		Image image = animator.GetComponent<Image>();

		LogoTween logo = new GameObject("Logo", typeof(RectTransform), typeof(Image)).AddComponent<LogoTween>();
		Text title = new GameObject("Title", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		title.transform.SetParent(logo.transform, false);
		logo.finalColor = new Color32(255, 0, 0, 255);
		logo.delayTime = 1;
		logo.transitionTime = 0.5f;

		var shown = new List<Sprite>();
		// A destroyed animator object converts to false, so the loop ends once it removes itself,
		// and the one-second limit stops it if it never does. Only a sprite that differs from the
		// last one recorded is added, so frames held across several steps count once.
		while (animator && Time.time < 1)
		{
			FrameLoop.Step(0.02f);
			if (image.sprite != null && (shown.Count == 0 || shown[shown.Count - 1] != image.sprite))
			{
				shown.Add(image.sprite);
			}
		}
		Assert.Equal(frames, shown);
		// Three frames at 10 FPS take 0.3 s, and the 0.02 s steps leave a little extra before the
		// object is gone.
		Assert.InRange(Time.time, 0.3f, 0.36f);

		// Runs on to 0.9 s, which is still before the 1 s delay, so the child title must be
		// untouched white.
		Run(0.9f - Time.time);
		Assert.Equal(Color.white, title.color);
		Run(0.35f);
		// About 1.25 s is halfway through the 0.5 s fade from white to red, so green, which goes
		// from 1 to 0, sits near 0.5.
		Assert.InRange(title.color.g, 0.3f, 0.7f);
		Run(0.3f);
		// Past 1.5 s the fade is done, and both the child Text and the logo's own Image end at the
		// final red.
		Assert.Equal(Color.red, title.color);
		Assert.Equal(Color.red, logo.GetComponent<Image>().color);
	}

	static Oscillator MakeOscillator(bool checkLowPerformance)
	{
		Oscillator oscillator = new GameObject("Oscillator").AddComponent<Oscillator>();
		oscillator.transform.localPosition = new Vector3(5, 7, 0);
		oscillator.Running = true;
		oscillator.CheckForLowPerformanceBlock = checkLowPerformance;
		oscillator.PosOscillationX = 10;
		oscillator.SpeedRadiansPX = 0.5f;
		oscillator.RotationOscillation = 30;
		oscillator.SpeedRadiansR = 0.5f;
		return oscillator;
	}

	[Fact]
	public void OscillatorFollowsTheTimeManagerAndTheLowPerformanceBlock()
	{
		LoadScene();
		// With lowPerformance on, only the oscillator that checks the flag is expected to stay at
		// its start of (5, 7) with no rotation.
		GlobalGameManager.Instance.globalGameData.lowPerformance = true;
		Transform blocked = MakeOscillator(true).transform;
		Transform free = MakeOscillator(false).transform;
		Run(0.5f);
		Assert.Equal(5f, blocked.localPosition.x);
		Assert.Equal(0f, blocked.localEulerAngles.z);
		Assert.NotEqual(5f, free.localPosition.x);
		// An X amplitude of 10 around the start of 5 keeps x within -5 to 15, and y is never
		// oscillated.
		Assert.InRange(free.localPosition.x, -5f, 15f);
		Assert.Equal(7f, free.localPosition.y);

		FTimeManager.Instance.IsPaused = true;
		float x = free.localPosition.x;
		float angle = free.localEulerAngles.z;
		Run(0.5f);
		Assert.Equal(x, free.localPosition.x);
		Assert.Equal(angle, free.localEulerAngles.z);

		FTimeManager.Instance.IsPaused = false;
		// A scale of zero freezes the motion like a pause does, and setting it back to 1 makes the
		// angle change again.
		FTimeManager.Instance.Scale = 0;
		Run(0.5f);
		Assert.Equal(angle, free.localEulerAngles.z);
		FTimeManager.Instance.Scale = 1;
		Run(0.2f);
		Assert.NotEqual(angle, free.localEulerAngles.z);
	}

	[Fact]
	public void RotationsTextureMotionAndYoyoMoveWhatTheyAreOn()
	{
		RotateObject spin = new GameObject("Spin").AddComponent<RotateObject>();
		spin.speed = 45;
		RotateAroundObject orbit = new GameObject("Orbit").AddComponent<RotateAroundObject>();
		orbit.speed = 90;
		orbit.transform.position = new Vector3(10, 0, 0);
		TextureMotion texture = new GameObject("Texture", typeof(Renderer)).AddComponent<TextureMotion>();
		texture.offsetXSpeed = 0.5f;
		texture.offsetYSpeed = -0.5f;
		texture.tilingYSpeed = 1;
		texture.maxTilingY = 2.5f;
		Material material = texture.GetComponent<Renderer>().material;
		YoyoTowardsObject yoyo = new GameObject("Yoyo").AddComponent<YoyoTowardsObject>();
		yoyo.target = new GameObject("Target").transform;
		yoyo.transform.position = new Vector3(120, 0, 0);
		yoyo.speed = 100;
		YoyoTowardsObject between = new GameObject("Between").AddComponent<YoyoTowardsObject>();
		between.target = yoyo.target;
		between.transform.position = new Vector3(50, 0, 0);

		var xs = new List<float>();
		// 150 steps of 0.02 s cover 3 s of game time.
		for (int i = 0; i < 150; i++)
		{
			FrameLoop.Step(0.02f);
			xs.Add(yoyo.transform.position.x);
			Assert.InRange(material.GetTextureOffset("_MainTex").y, -1f, 1f);
			// After 50 steps, which is 1 s, each rate has run for one second: 45° of spin, a
			// quarter turn of the orbit from (10, 0, 0), 0.5 of X offset, and Y tiling grown from
			// 1 to 2.
			if (i == 49)
			{
				Assert.Equal(45f, spin.transform.localEulerAngles.x, 1);
				Assert.Equal(0f, orbit.transform.position.x, 2);
				Assert.Equal(-10f, orbit.transform.position.z, 2);
				Assert.Equal(0.5f, material.GetTextureOffset("_MainTex").x, 3);
				Assert.Equal(1f, material.GetTextureScale("_MainTex").x, 3);
				Assert.Equal(2f, material.GetTextureScale("_MainTex").y, 3);
				Assert.Equal(30f, between.transform.position.x, 1);
			}
		}
		// Y tiling would reach 4 after 3 s at 1 per second, but it stops at maxTilingY of 2.5.
		Assert.Equal(2.5f, material.GetTextureScale("_MainTex").y);
		Assert.InRange(material.GetTextureOffset("_MainTex").x, -1f, 1f);
		// The yoyo's lowest x marks where it turned back. From there it climbs to about 100 and
		// then falls again, so the last x is below that peak.
		int turn = xs.IndexOf(xs.Min());
		Assert.InRange(xs[turn], 17.9f, 20.01f);
		Assert.InRange(xs.Skip(turn).Max(), 99.99f, 102.1f);
		Assert.True(xs[xs.Count - 1] < xs.Skip(turn).Max());
	}
}
