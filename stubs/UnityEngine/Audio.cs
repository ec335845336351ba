// Stand-in for Unity's engine (UnityEngine): AudioClip (length from the WAV header) and AudioSource (plays in game time, no sound).
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Clip length is the WAV data size over its byte rate, and playback is tracked silently
	/// against game time.
	/// </summary>
	public class AudioClip : Object
	{
		public float length { get; internal set; }

		internal static float ReadLength(string file)
		{
			using (var reader = new BinaryReader(File.OpenRead(file)))
			{
				reader.ReadBytes(12);
				int byteRate = 0;
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					var id = new string(reader.ReadChars(4));
					int size = reader.ReadInt32();
					if (id == "data")
					{
						return byteRate == 0 ? 0 : (float)size / byteRate;
					}
					var chunk = reader.ReadBytes(size + size % 2);
					if (id == "fmt ")
					{
						byteRate = System.BitConverter.ToInt32(chunk, 8);
					}
				}
				return 0;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float panStereo;
		bool _playing;
		float _start;
		float _pausedAt = -1;

		public bool isPlaying
		{
			get { return _playing && Time.time >= _start && (loop || clip == null || time < clip.length); }
		}

		/// <summary>
		/// Ignores pitch and does not wrap when looping, unlike Unity.
		/// </summary>
		public float time
		{
			get { return _pausedAt >= 0 ? _pausedAt : Mathf.Max(0, Time.time - _start); }
		}

		public void Play()
		{
			PlayDelayed(0);
		}

		public void PlayDelayed(float delay)
		{
			_playing = true;
			_pausedAt = -1;
			_start = Time.time + delay;
		}

		public void Stop()
		{
			_playing = false;
			_pausedAt = -1;
		}

		public void Pause()
		{
			if (_playing)
			{
				_pausedAt = time;
				_playing = false;
			}
		}

		public void UnPause()
		{
			if (_pausedAt >= 0)
			{
				_start = Time.time - _pausedAt;
				_pausedAt = -1;
				_playing = true;
			}
		}
	}
}
