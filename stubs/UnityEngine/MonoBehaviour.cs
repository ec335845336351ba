// Stand-in for Unity's engine (UnityEngine): Component, Behaviour, MonoBehaviour with its messages, coroutines and invokes.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Components reach their owner through a stored game object. MonoBehaviour messages are found
	/// by reflection on parameterless methods and cached per type, and their exceptions are logged.
	/// Coroutines and invokes are queued in FrameLoop, and a coroutine's first step runs inside
	/// StartCoroutine.
	/// </summary>
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public void GetComponents<T>(List<T> results)
		{
			_gameObject.GetComponents(results);
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		internal virtual void DestroyNow()
		{
			_gameObject._components.Remove(this);
			_destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					(this as MonoBehaviour)?.EnabledChanged();
				}
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _name;
		internal bool _done;
		internal int _readyFrame;
		internal double _readyTime;
		internal bool _endOfFrame;
		internal object _waitOn;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<(System.Type, string), MethodInfo> _methods = new Dictionary<(System.Type, string), MethodInfo>();
		bool _awoken;
		bool _onEnableSent;
		internal bool _started;

		internal object Send(string message)
		{
			var method = FindMethod(GetType(), message);
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				FrameLoop.Report(e.InnerException);
				return null;
			}
		}

		internal static MethodInfo FindMethod(System.Type type, string name)
		{
			if (!_methods.TryGetValue((type, name), out var method))
			{
				for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				}
				_methods[(type, name)] = method;
			}
			return method;
		}

		internal void Activated()
		{
			if (!_awoken)
			{
				_awoken = true;
				FrameLoop._behaviours.Add(this);
				Send("Awake");
			}
			EnabledChanged();
		}

		internal void Deactivated()
		{
			StopAllCoroutines();
			EnabledChanged();
		}

		internal void EnabledChanged()
		{
			bool on = enabled && _awoken && !_destroyed && gameObject.activeInHierarchy;
			if (on != _onEnableSent)
			{
				_onEnableSent = on;
				Send(on ? "OnEnable" : "OnDisable");
			}
		}

		internal override void DestroyNow()
		{
			Deactivated();
			_destroyed = true;
			if (_awoken)
			{
				Send("OnDestroy");
			}
			FrameLoop._behaviours.Remove(this);
			CancelInvoke();
			base.DestroyNow();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var name = routine.GetType().Name;
			var coroutine = new Coroutine { _owner = this, _routine = routine, _name = name.StartsWith("<") ? name.Substring(1, name.IndexOf('>') - 1) : name };
			FrameLoop._coroutines.Add(coroutine);
			FrameLoop.Advance(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)FindMethod(GetType(), methodName).Invoke(this, null));
		}

		void Stop(System.Predicate<Coroutine> match)
		{
			foreach (var coroutine in FrameLoop._coroutines)
			{
				if (coroutine._owner == (object)this && match(coroutine))
				{
					coroutine._done = true;
				}
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Stop(c => c._routine == routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Stop(c => c == routine);
		}

		/// <summary>
		/// Stops any coroutine whose iterator method has this name, unlike Unity, which stops only
		/// coroutines started through StartCoroutine with a string.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
			Stop(c => c._name == methodName);
		}

		public void StopAllCoroutines()
		{
			Stop(c => true);
		}

		public void Invoke(string methodName, float time)
		{
			FrameLoop._invokes.Add((this, methodName, Time._time + time));
		}

		public void CancelInvoke()
		{
			FrameLoop._invokes.RemoveAll(i => i.Item1 == (object)this);
		}

		public void CancelInvoke(string methodName)
		{
			FrameLoop._invokes.RemoveAll(i => i.Item1 == (object)this && i.Item2 == methodName);
		}
	}
}
