// Stand-in for Unity's engine (UnityEngine): Texture, Sprite, Material, Renderer, ParticleSystem and CanvasGroup; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Plain-data asset types: materials store texture scales and offsets, particle systems only
	/// flip a playing flag, and nothing is drawn.
	/// </summary>
	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

		public Vector2 GetTextureScale(string name)
		{
			return _scales.TryGetValue(name, out var scale) ? scale : new Vector2(1, 1);
		}

		public void SetTextureScale(string name, Vector2 scale)
		{
			_scales[name] = scale;
		}

		public Vector2 GetTextureOffset(string name)
		{
			return _offsets.TryGetValue(name, out var offset) ? offset : Vector2.zero;
		}

		public void SetTextureOffset(string name, Vector2 offset)
		{
			_offsets[name] = offset;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}
