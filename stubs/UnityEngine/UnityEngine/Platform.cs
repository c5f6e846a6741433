// Stand-in of the Unity engine (4.x API): the application, the device, preferences, the log and time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		/// <summary>
		/// Only prints the URL, whereas Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		// The player goes on reading commands; the scripts get OnApplicationQuit, as when the application ends.
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			foreach (var go in Engine.AllObjects()) Engine.Raise(go, "OnApplicationQuit", null);
		}
		// The system language follows the LANG setting.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
				if (lang.StartsWith("pt")) return SystemLanguage.Portuguese;
				if (lang.StartsWith("es")) return SystemLanguage.Spanish;
				if (lang.StartsWith("sr") || lang.StartsWith("hr") || lang.StartsWith("bs")) return SystemLanguage.SerboCroatian;
				// Every other LANG value, or none, gives English here, where Unity reports the
				// device's own language.
				return SystemLanguage.English;
			}
		}
	}

	public static class SystemInfo
	{
		// A handheld phone; the DEVICE_TYPE setting "Desktop" makes it a computer with mouse and wheel.
		public static DeviceType deviceType { get { return Environment.GetEnvironmentVariable("DEVICE_TYPE") == "Desktop" ? DeviceType.Desktop : DeviceType.Handheld; } }
		// A non-empty id, stable for this machine.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
			}
		}
		public static string deviceModel { get { return "Stand-in handheld"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 here, whereas Unity reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			// Prints the path and reports success without playing anything, unlike Unity on a
			// handheld.
			Console.WriteLine("PlayFullScreenMovie: " + path);
			return true;
		}
		public static void Vibrate() { Console.WriteLine("Handheld.Vibrate"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + message); }
	}

	/// <summary>Preferences kept in one file, whose path the PLAYERPREFS_FILE setting gives.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		public static string DefaultPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dentalsim-playerprefs") : p;
			}
		}

		internal static void Open(string file)
		{
			path = file ?? DefaultPath;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var p = line.Split('\t');
				if (p.Length != 3) continue;
				string v = Unescape(p[2]);
				values[Unescape(p[1])] = p[0] == "i" ? (object)int.Parse(v) : v;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		static void Write()
		{
			if (path == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + Escape(kv.Key) + "\t" + Escape(kv.Value.ToString())));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		/// <summary>
		/// Each set rewrites the whole file here, while Unity writes preferences to disk on
		/// PlayerPrefs.Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Write(); }
		public static void SetString(string key, string value) { values[key] = value ?? ""; Write(); }
		/// <summary>Every key and value, sorted by key (what the player's `prefs` command prints).</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return values.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToList(); }
	}
}
