// Stand-in for Unity's engine (UnityEngine): Object, the base of all engine objects, and the attributes the scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base engine object with Unity-style null checks, where destroyed objects equal null and test
	/// false. Instantiate clones a hierarchy, maps each original to its copy, and rewires copied
	/// field references through that map.
	/// </summary>
	public class Object
	{
		string _name = string.Empty;
		internal bool _destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject._name : _name; }
			set { if (this is Component c) c.gameObject._name = value; else _name = value; }
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				FrameLoop._toDestroy.Add(obj);
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			var source = original is Component c ? c.gameObject : original as GameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CloneHierarchy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (copy.activeSelf)
			{
				copy.Propagate(true);
			}
			return (T)map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform.GetType());
			copy.tag = source.tag;
			copy._activeSelf = source.activeSelf;
			copy.transform.CopyLocal(source.transform);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var component in source._components)
			{
				if (!(component is Transform))
				{
					map[component] = copy.AttachComponent(component.GetType());
				}
			}
			for (int i = 0; i < source.transform.childCount; i++)
			{
				var child = CloneHierarchy(source.transform.GetChild(i).gameObject, map);
				child.transform.SetParentRaw(copy.transform);
			}
			return copy;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(System.Type type)
		{
			for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
					{
						yield return field;
					}
				}
			}
		}

		/// <summary>
		/// Only lists and arrays get new containers; other serializable class instances stay
		/// shared, unlike Unity, which copies them by value.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (var field in SerializedFields(from.GetType()))
			{
				var value = field.GetValue(from);
				if (value is IList list && !(value is string))
				{
					var copied = value is System.Array array ? (IList)System.Array.CreateInstance(array.GetType().GetElementType(), array.Length) : (IList)System.Activator.CreateInstance(value.GetType());
					for (int i = 0; i < list.Count; i++)
					{
						if (copied is System.Array)
						{
							copied[i] = Remap(list[i], map);
						}
						else
						{
							copied.Add(Remap(list[i], map));
						}
					}
					value = copied;
				}
				field.SetValue(to, Remap(value, map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			return value is Object o && map.TryGetValue(o, out var copy) ? copy : value;
		}

		public static implicit operator bool(Object o)
		{
			return !(o is null) && !o._destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a._destroyed;
			bool bNull = b is null || b._destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute
	{
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute
	{
		public System.Type m_Type0;

		public RequireComponent(System.Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
