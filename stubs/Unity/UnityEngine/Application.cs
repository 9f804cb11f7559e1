// Stand-in for Unity's Application, Screen, PlayerPrefs, Debug, Social, SceneManager and Android bridge (engine not available).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, Spanish = 34, Thai = 36, ChineseSimplified = 40, ChineseTraditional = 41 }

	public static class Application
	{
		static string s_persistent;
		public static string persistentDataPath
		{
			get => Directory.CreateDirectory(s_persistent ??= Environment.GetEnvironmentVariable("GAME_DATA_PATH") is string p && p != "" ? p : Path.Combine(Environment.CurrentDirectory, "save")).FullName;
			set => s_persistent = value;
		}
		// the machine's state (any interface but loopback up), unless set
		static NetworkReachability? s_reachability;
		public static NetworkReachability internetReachability
		{
			get => s_reachability ?? (NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
			set => s_reachability = value;
		}
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static RuntimePlatform platform => Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;
		public static string version => "1.0";
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.RequestQuit(); }
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
		internal static void Reset()
		{
			s_reachability = null;
			systemLanguage = SystemLanguage.English;
		}
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine("[log] " + message);
		public static void LogWarning(object message) => Console.Out.WriteLine("[warning] " + message);
		public static void LogError(object message) => Console.Out.WriteLine("[error] " + message);
		public static void LogException(Exception exception) => Console.Out.WriteLine("[error] " + exception);
	}

	/// Keys and values kept in <persistentDataPath>/playerprefs.json, written on each change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;
		static string s_file;

		static Dictionary<string, object> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (s_values != null && s_file == file) return s_values;
				s_file = file;
				s_values = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)) : new Dictionary<string, object>();
				return s_values;
			}
		}
		static void Set(string key, object value) { Values[key] = value; Save(); }
		public static void Save()
		{
			var values = Values;
			Directory.CreateDirectory(Path.GetDirectoryName(s_file));
			File.WriteAllText(s_file, JsonConvert.SerializeObject(values, Formatting.Indented));
		}

		public static void SetInt(string key, int value) => Set(key, (long)value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		internal static void Reset() { s_values = null; s_file = null; }
	}

	public static class Social
	{
		static readonly LocalUser s_user = new LocalUser();
		public static ILocalUser localUser => s_user;
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("[social] progress " + achievementID + " " + progress);
			callback?.Invoke(true);
		}
		internal static void Reset() { s_user.authenticated = false; }

		sealed class LocalUser : ILocalUser
		{
			public string id => Environment.GetEnvironmentVariable("GAME_PLAYER_ID") is string s && s != "" ? s : "local_player";
			public string userName => Environment.GetEnvironmentVariable("GAME_PLAYER_NAME") is string s && s != "" ? s : "Player";
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
		}
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T GetStatic<T>(string fieldName) => default;
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string id { get; }
		string userName { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// Not Unity API: raised by LoadScene (no scenes exist here); the start may hook it.
		public static event Action<string> SceneLoadRequested;
		public static void LoadScene(string sceneName)
		{
			Debug.Log("SceneManager.LoadScene " + sceneName);
			SceneLoadRequested?.Invoke(sceneName);
		}
	}
}
