// Stand-in for the rest of the Unity engine that the game calls: input, camera, scenes, logging,
// saved preferences, resources, the speaker and the animator.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output.WriteLine(message); }
		public static void LogWarning(object message) { Engine.Output.WriteLine("Warning: " + message); }
	}

	/// <summary>Set by the host for the next frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mouse; } }
		public static bool GetButtonUp(string buttonName) { return Engine.buttonUp == buttonName; }
		public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
	}

	/// <summary>The stand-in's screen is measured in world units.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Live<Camera>())
					if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		public static void Quit() { Engine.Quitting = true; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.txt beside the program.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
			return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>The stand-in speaker prints what starts, pauses or plays once.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			Debug.Log("[music plays] " + clip);
		}

		public void Pause()
		{
			if (playing) Debug.Log("[music paused] " + clip);
			playing = false;
		}

		public void PlayOneShot(AudioClip sound) { Debug.Log("[sound] " + sound); }
	}

	public class Animator : Behaviour
	{
		/// <summary>The hash of the state last played.</summary>
		public int state;

		public void Play(int stateNameHash) { state = stateNameHash; }

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name) hash = hash * 31 + c;
			return hash;
		}
	}
}
