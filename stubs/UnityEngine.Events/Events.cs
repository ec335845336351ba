// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase<T>
	{
		protected List<T> _calls = new List<T>();

		public void AddListener(T call)
		{
			_calls.Add(call);
		}

		public void RemoveListener(T call)
		{
			_calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			_calls.Clear();
		}
	}

	public class UnityEvent : UnityEventBase<UnityAction>
	{
		public void Invoke()
		{
			foreach (UnityAction call in _calls.ToArray())
			{
				call();
			}
		}
	}

	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
	{
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in _calls.ToArray())
			{
				call(arg0);
			}
		}
	}
}
