// The engine stand-in's own frame loop (not a Unity API): advances the world one frame at a time, presses keys and resets it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Runs one simulated frame per Step: posted actions first, then key presses, clock and frame
	/// count, each pending Start, each Update, due Invokes, ready coroutines, the DOTween step,
	/// end-of-frame coroutines, and last the queued destroys. Due times are compared with a 1e-4
	/// tolerance. Reset destroys every root object and clears all queues and the clock.
	/// </summary>
	public static class FrameLoop
	{
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> _coroutines = new List<Coroutine>();
		internal static List<(MonoBehaviour, string, double)> _invokes = new List<(MonoBehaviour, string, double)>();
		internal static List<Object> _toDestroy = new List<Object>();
		static List<System.Action> _posted = new List<System.Action>();
		static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key)
		{
			_pressed.Add(key);
		}

		internal static void Post(System.Action action)
		{
			_posted.Add(action);
		}

		public static void Step(float deltaTime)
		{
			foreach (var action in Take(_posted))
			{
				action();
			}
			Input._down = new HashSet<KeyCode>(_pressed);
			_pressed.Clear();
			Time._time += deltaTime;
			Time.deltaTime = deltaTime;
			Time._frame++;

			foreach (var behaviour in _behaviours.ToList())
			{
				if (!behaviour._started && Runs(behaviour))
				{
					behaviour._started = true;
					if (behaviour.Send("Start") is IEnumerator routine)
					{
						behaviour.StartCoroutine(routine);
					}
				}
			}
			foreach (var behaviour in _behaviours.ToList())
			{
				if (behaviour._started && Runs(behaviour))
				{
					behaviour.Send("Update");
				}
			}
			foreach (var invoke in _invokes.Where(i => i.Item3 <= Time._time + 1e-4).ToList())
			{
				_invokes.Remove(invoke);
				if (invoke.Item1)
				{
					MonoBehaviour.FindMethod(invoke.Item1.GetType(), invoke.Item2).Invoke(invoke.Item1, null);
				}
			}
			foreach (var coroutine in _coroutines.ToList())
			{
				if (!coroutine._endOfFrame && Ready(coroutine))
				{
					Advance(coroutine);
				}
			}
			DG.Tweening.DOTween.Step(deltaTime);
			foreach (var coroutine in _coroutines.ToList())
			{
				if (coroutine._endOfFrame && !coroutine._done)
				{
					coroutine._endOfFrame = false;
					Advance(coroutine);
				}
			}
			_coroutines.RemoveAll(c => c._done);
			foreach (var obj in Take(_toDestroy))
			{
				if (obj is GameObject gameObject)
				{
					gameObject.DestroyNow();
				}
				else if (obj)
				{
					((Component)obj).DestroyNow();
				}
			}
			Input._down.Clear();
		}

		public static void Reset()
		{
			foreach (var obj in _objects.ToList())
			{
				if (obj && obj.transform.parent == null)
				{
					obj.DestroyNow();
				}
			}
			DG.Tweening.DOTween.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_toDestroy.Clear();
			_posted.Clear();
			_pressed.Clear();
			Time._time = 0;
			Time._frame = 0;
		}

		static List<T> Take<T>(List<T> list)
		{
			var taken = list.ToList();
			list.Clear();
			return taken;
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static bool Ready(Coroutine coroutine)
		{
			if (coroutine._done || coroutine._readyFrame > Time._frame || coroutine._readyTime > Time._time + 1e-4)
			{
				return false;
			}
			return coroutine._waitOn is Coroutine other ? other._done : !(coroutine._waitOn is CustomYieldInstruction custom && custom.keepWaiting);
		}

		internal static void Advance(Coroutine coroutine)
		{
			try
			{
				if (coroutine._done || !coroutine._owner || !coroutine._routine.MoveNext())
				{
					coroutine._done = true;
					return;
				}
			}
			catch (System.Exception e)
			{
				coroutine._done = true;
				Report(e);
				return;
			}
			var current = coroutine._routine.Current;
			coroutine._readyFrame = Time._frame + 1;
			coroutine._readyTime = current is WaitForSeconds wait ? Time._time + wait._seconds : 0;
			coroutine._endOfFrame = current is WaitForEndOfFrame;
			coroutine._waitOn = current;
		}

		internal static void Report(System.Exception e)
		{
			Debug.LogError(e);
		}
	}
}
