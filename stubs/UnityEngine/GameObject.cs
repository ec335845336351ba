// Stand-in for Unity's engine (UnityEngine): GameObject, its components, activation and the lifecycle messages it sends.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Holds components in a list with the transform created first. Activation changes send Awake,
	/// OnEnable and OnDisable down through active children, and RequireComponent adds missing
	/// components or swaps in a required transform type. Destroying tears down children before its
	/// own components.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		Transform _transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params System.Type[] components)
		{
			this.name = name;
			var transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			_transform = (Transform)AttachComponent(transformType);
			FrameLoop._objects.Add(this);
			foreach (var type in components)
			{
				if (type != transformType)
				{
					AddComponent(type);
				}
			}
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == _activeSelf)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			Changed(wasActive);
		}

		internal void Changed(bool wasActive)
		{
			if (activeInHierarchy != wasActive)
			{
				Propagate(!wasActive);
			}
		}

		internal void Propagate(bool active)
		{
			foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
			{
				if (active)
				{
					behaviour.Activated();
				}
				else
				{
					behaviour.Deactivated();
				}
			}
			foreach (var child in _transform._children.ToList())
			{
				if (child.gameObject._activeSelf)
				{
					child.gameObject.Propagate(active);
				}
			}
		}

		internal Component AttachComponent(System.Type type)
		{
			var component = (Component)System.Activator.CreateInstance(type, true);
			component._gameObject = this;
			foreach (var field in SerializedFields(type))
			{
				if (field.GetValue(component) == null && (field.FieldType.IsArray || field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
				{
					field.SetValue(component, field.FieldType.IsArray ? System.Array.CreateInstance(field.FieldType.GetElementType(), 0) : System.Activator.CreateInstance(field.FieldType));
				}
			}
			_components.Add(component);
			return component;
		}

		public Component AddComponent(System.Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (typeof(Transform).IsAssignableFrom(required.m_Type0))
				{
					if (!required.m_Type0.IsInstanceOfType(_transform))
					{
						ReplaceTransform(required.m_Type0);
					}
				}
				else if (GetComponent(required.m_Type0) == null)
				{
					AddComponent(required.m_Type0);
				}
			}
			var component = AttachComponent(type);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
			{
				behaviour.Activated();
			}
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		void ReplaceTransform(System.Type type)
		{
			var old = _transform;
			_transform = (Transform)AttachComponent(type);
			_transform.CopyLocal(old);
			_transform._parent = old._parent;
			_transform._children = old._children;
			foreach (var child in _transform._children)
			{
				child._parent = _transform;
			}
			if (old._parent != null)
			{
				old._parent._children[old._parent._children.IndexOf(old)] = _transform;
			}
			_components.Remove(_transform);
			_components[_components.IndexOf(old)] = _transform;
			old._destroyed = true;
		}

		internal Component GetComponent(System.Type type)
		{
			return _components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			results.AddRange(_components.OfType<T>());
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
			{
				return default(T);
			}
			var own = GetComponent<T>();
			if (own != null)
			{
				return own;
			}
			foreach (var child in _transform._children)
			{
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return FrameLoop._objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		internal void DestroyNow()
		{
			if (activeInHierarchy)
			{
				Propagate(false);
			}
			foreach (var child in _transform._children.ToList())
			{
				child.gameObject.DestroyNow();
			}
			foreach (var component in _components.ToList())
			{
				component.DestroyNow();
			}
			_transform.SetParentRaw(null);
			FrameLoop._objects.Remove(this);
			_destroyed = true;
		}
	}
}
