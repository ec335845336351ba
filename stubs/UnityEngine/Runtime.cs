// Stand-in for Unity's engine (UnityEngine): Time, Input, Debug, PlayerPrefs (kept in a file) and Resources.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal static double _time;
		internal static int _frame;

		public static float time { get { return (float)_time; } }
		/// <summary>
		/// Gives the same simulated time as time, unlike Unity, where it counts real seconds.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)_time; } }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		None, A, D, LeftArrow, RightArrow
	}

	public static class Input
	{
		internal static HashSet<KeyCode> _down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return _down.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			System.Console.WriteLine("Error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		static string _filePath;
		static Dictionary<string, string> _values;

		public static string FilePath
		{
			get { return _filePath ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "TOnFire", "PlayerPrefs.json"); }
			set { _filePath = value; _values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					_values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return _values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			// Writes the file on every set, unlike Unity, which saves on Save or on quit.
			File.WriteAllText(FilePath, JsonSerializer.Serialize(_values));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void DeleteAll()
		{
			_values = new Dictionary<string, string>();
			if (File.Exists(FilePath))
			{
				File.Delete(FilePath);
			}
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Only AudioClips read from .wav files load here; other types give null, unlike Unity,
		/// which loads any asset type.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".wav");
			if (!_loaded.ContainsKey(path) && typeof(T) == typeof(AudioClip) && File.Exists(file))
			{
				_loaded[path] = new AudioClip { name = Path.GetFileName(path), length = AudioClip.ReadLength(file) };
			}
			return _loaded.TryGetValue(path, out var asset) ? asset as T : null;
		}

		public static void UnloadUnusedAssets()
		{
			_loaded.Clear();
		}
	}
}
