// Stand-in for DOTween (DG.Tweening): tweens of transforms and colours that advance with the frame loop.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Only three eases exist here, and a tween without SetEase runs Linear, while DOTween offers
	/// many more and defaults to OutQuad.
	/// </summary>
	public enum Ease
	{
		Linear,
		OutExpo,
		InQuint
	}

	public class Tween
	{
		internal Object _target;
		internal float _duration, _delay, _time;
		internal Ease _ease;
		internal bool _begun, _killed, _complete;
		internal System.Action _begin, _from;
		internal System.Action<float> _apply;

		public Tween SetDelay(float delay)
		{
			_delay = delay;
			return this;
		}

		public Tween SetEase(Ease ease)
		{
			_ease = ease;
			return this;
		}

		public CustomYieldInstruction WaitForCompletion()
		{
			return new Completion { _tween = this };
		}

		internal bool IsActive => !_killed && !_complete;

		internal void Update(float deltaTime)
		{
			if (!_target)
			{
				_killed = true;
			}
			if (_killed)
			{
				return;
			}
			_time += deltaTime;
			if (_time < _delay)
			{
				return;
			}
			if (!_begun)
			{
				_begun = true;
				_begin();
			}
			float k = _duration > 0 ? System.Math.Min((_time - _delay) / _duration, 1f) : 1f;
			_apply(_ease == Ease.OutExpo ? (k == 1 ? 1 : 1 - (float)System.Math.Pow(2, -10 * k)) : _ease == Ease.InQuint ? k * k * k * k * k : k);
			_complete = k == 1;
		}

		class Completion : CustomYieldInstruction
		{
			internal Tween _tween;

			public override bool keepWaiting => _tween.IsActive;
		}
	}

	public class Tweener : Tween
	{
		public Tweener From()
		{
			_begun = true;
			_from();
			return this;
		}
	}

	public static class DOTween
	{
		static List<Tween> _tweens = new List<Tween>();

		internal static void Step(float deltaTime)
		{
			foreach (Tween tween in _tweens.ToArray())
			{
				tween.Update(deltaTime);
			}
			_tweens.RemoveAll(t => !t.IsActive);
		}

		internal static void Clear()
		{
			_tweens.Clear();
		}

		static Tweener To<T>(Object target, System.Func<T> get, System.Action<T> set, T end, float duration, System.Func<T, T, float, T> lerp)
		{
			T start = default;
			var tween = new Tweener { _target = target, _duration = duration };
			tween._begin = () => start = get();
			tween._apply = k => set(lerp(start, end, k));
			tween._from = () =>
			{
				start = end;
				end = get();
				set(start);
			};
			_tweens.Add(tween);
			return tween;
		}

		static float Lerp(float a, float b, float k)
		{
			return a + (b - a) * k;
		}

		public static Tweener DOScaleY(this Transform transform, float endValue, float duration)
		{
			return To(transform, () => transform.localScale.y, y =>
			{
				Vector3 s = transform.localScale;
				s.y = y;
				transform.localScale = s;
			}, endValue, duration, Lerp);
		}

		public static Tweener DOLocalMoveX(this Transform transform, float endValue, float duration)
		{
			return To(transform, () => transform.localPosition.x, x =>
			{
				Vector3 p = transform.localPosition;
				p.x = x;
				transform.localPosition = p;
			}, endValue, duration, Lerp);
		}

		public static Tweener DOLocalMoveY(this Transform transform, float endValue, float duration)
		{
			return To(transform, () => transform.localPosition.y, y =>
			{
				Vector3 p = transform.localPosition;
				p.y = y;
				transform.localPosition = p;
			}, endValue, duration, Lerp);
		}

		public static Tweener DOColor(this Graphic graphic, Color endValue, float duration)
		{
			return To(graphic, () => graphic.color, c => graphic.color = c, endValue, duration, Color.Lerp);
		}

		public static void DOKill(this Transform transform)
		{
			foreach (Tween tween in _tweens)
			{
				if (tween._target == transform)
				{
					tween._killed = true;
				}
			}
		}
	}
}
