// Stand-in for the Unity engine (UnityEngine): the device and the player as the scripts see them
// (screen, input, time, language, saved preferences, levels and URLs) and the value types they use.
// The host sets the screen, the input and the persistent data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { Escape }
	public enum SystemLanguage { English, French, German, Portuguese, Spanish }

	public static class Screen {
		/// <summary>
		/// Plain writable fields in this stub; in Unity, Screen.width and Screen.height are
		/// read-only properties.
		/// </summary>
		public static int width = 1080, height = 1920;
	}

	public static class Input {
		// Set by the host for one frame
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool mouseButtonUp;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// Only button 0 can report a release in this stub, whereas Unity reports every mouse
		/// button.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Application {
		private static string carpeta;
		public static string lastLoadedLevel, lastOpenedURL;

		// From the machine's LANG: es, fr, pt, anything else English
		public static SystemLanguage systemLanguage = Idioma(Environment.GetEnvironmentVariable("LANG") ?? "");

		private static SystemLanguage Idioma(string lang) {
			return lang.StartsWith("es") ? SystemLanguage.Spanish : lang.StartsWith("fr") ? SystemLanguage.French
				: lang.StartsWith("pt") ? SystemLanguage.Portuguese : SystemLanguage.English;
		}

		// Set by the host; created when used
		public static string persistentDataPath {
			// In this stub, the path is settable and the getter creates the folder on every read;
			// in Unity, persistentDataPath is read-only.
			get { Directory.CreateDirectory(carpeta); return carpeta; }
			set { carpeta = value; }
		}

		public static void LoadLevel(string name) {
			lastLoadedLevel = name;
			Console.WriteLine("[level] load " + name);
		}

		public static void OpenURL(string url) {
			lastOpenedURL = url;
			Console.WriteLine("[url] open " + url);
		}
	}

	/// <summary>
	/// Kept in playerprefs.txt of the persistent data folder, one key=value a line.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, int> valores;

		private static string Fichero() { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }

		private static Dictionary<string, int> Valores() {
			if (valores == null) {
				valores = File.Exists(Fichero()) ? File.ReadAllLines(Fichero()).Select(l => l.Split('='))
					.ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return valores;
		}

		public static int GetInt(string key) { return Valores().TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Valores()[key] = value; }
		public static void Save() { File.WriteAllLines(Fichero(), Valores().Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random {
		private static readonly System.Random azar = new System.Random();
		public static int Range(int min, int max) { return azar.Next(min, max); }
	}

	public static class Mathf {
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(d * a.x, d * a.y, d * a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return d * a; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public override string ToString() { return ((Color32)this).ToString(); }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public static implicit operator Color32(Color c) { return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a)); }
		private static byte Byte(float f) { return (byte)Math.Round(Math.Clamp(f, 0, 1) * 255); }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}
}
