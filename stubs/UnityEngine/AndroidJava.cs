// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJNI): no device here, so each Java call is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the Java bridge with no device: static calls are only logged and give default
	/// values or a new object named after the call, and raw pointers are counters.
	/// </summary>
	public class AndroidJavaObject : System.IDisposable
	{
		static Dictionary<System.IntPtr, AndroidJavaObject> _raw = new Dictionary<System.IntPtr, AndroidJavaObject>();
		static long _count;

		readonly string _className;
		readonly object[] _args;
		readonly List<string> _entries = new List<string>();
		System.IntPtr _ptr;

		public AndroidJavaObject(string className, params object[] args)
		{
			_className = className;
			_args = args;
		}

		public T GetStatic<T>(string fieldName)
		{
			return Value<T>(_className + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Java: " + _className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return Value<T>(_className + "." + methodName + "()");
		}

		static T Value<T>(string name)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;
		}

		/// <summary>
		/// Returns the object pointer here, while Unity gives the class reference.
		/// </summary>
		public System.IntPtr GetRawClass()
		{
			return GetRawObject();
		}

		public System.IntPtr GetRawObject()
		{
			if (_ptr == System.IntPtr.Zero)
			{
				_ptr = (System.IntPtr)(++_count);
				_raw[_ptr] = this;
			}
			return _ptr;
		}

		internal static void Call(System.IntPtr obj, string method, jvalue[] args)
		{
			if (method == "put")
			{
				_raw[obj]._entries.Add(_raw[args[0].l] + "=" + _raw[args[1].l]);
			}
		}

		public void Dispose()
		{
			_raw.Remove(_ptr);
		}

		public override string ToString()
		{
			return _className == "java.lang.String" ? (string)_args[0] : _className == "java.util.HashMap" ? "{" + string.Join(", ", _entries) + "}" : _className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public struct jvalue
	{
		public System.IntPtr l;
	}

	public static class AndroidJNIHelper
	{
		internal static List<string> _methods = new List<string>();

		public static System.IntPtr GetMethodID(System.IntPtr javaClass, string methodName, string signature)
		{
			if (!_methods.Contains(methodName))
			{
				_methods.Add(methodName);
			}
			return (System.IntPtr)(_methods.IndexOf(methodName) + 1);
		}

		public static jvalue[] CreateJNIArgArray(object[] args)
		{
			return args.Select(a => new jvalue { l = ((AndroidJavaObject)a).GetRawObject() }).ToArray();
		}
	}

	public static class AndroidJNI
	{
		public static System.IntPtr CallObjectMethod(System.IntPtr obj, System.IntPtr methodID, jvalue[] args)
		{
			AndroidJavaObject.Call(obj, AndroidJNIHelper._methods[(int)methodID - 1], args);
			return System.IntPtr.Zero;
		}
	}
}
