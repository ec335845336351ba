/*
 * Cycles an Image through a sprite array at FPS frames per second from a coroutine. After one pass
 * it can stop, and it can also destroy its object. Re-enabling the object restarts the animation
 * if it was running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Image))]
public class ImageAnimator : MonoBehaviour
{
	public string ID = "StandardID";
	public bool autoStart = false;
	public bool playOnce = false;
	public bool destroyGameObjectOnComplete = false;
	public Sprite[] frames;
	public float FPS = 20;

	Image image;
	[SerializeField]
	int currentFrame = 0;
	bool isAnimating = false;

	void Start()
	{
		image = GetComponent<Image>();
		if (autoStart)
			StartAnimation();
	}

	void OnEnable()
	{
		if (isAnimating)
			StartAnimation();
	}

	public void StartAnimation()
	{
		isAnimating = true;
		// Stopping first keeps a single loop running when StartAnimation is called again.
		StopAllCoroutines();
		StartCoroutine(Animate());
	}

	public void StopAnimation()
	{
		isAnimating = false;
		StopAllCoroutines();
	}

	IEnumerator Animate()
	{
		yield return new WaitForEndOfFrame();
		currentFrame = 0;
		int length = frames.Length;

		// For example, an FPS of 20 gives 50 / 1000 = 0.05 seconds per frame.
		float interval = (1000/FPS)/1000;

		while (true)
		{
			image.sprite = frames[currentFrame];
			yield return new WaitForSeconds(interval);
			currentFrame ++;

			currentFrame = currentFrame >= length ? 0 : currentFrame;

			if (currentFrame == 0 && playOnce)
			{
				if (destroyGameObjectOnComplete)
					Destroy(this.gameObject);
				yield break;
			}
		}
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
