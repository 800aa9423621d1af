// Stand-in for the Unity engine (not Unity itself): time, input, screen, application, PlayerPrefs
// (in memory), Game Center (a log line) and the attributes. The host sets the input and the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime;
		/// <summary>Global: it outlives a level load.</summary>
		public static float timeScale = 1;
	}

	public static class Input {
		public static Vector3 acceleration, mousePosition;
		public static bool mouseButton;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Ended }

	public static class Screen {
		public static int width = 1136, height = 640;
	}

	public enum SystemLanguage { English, Spanish, Unknown }

	public static class Application {
		public static int loadedLevel;
		public static bool isEditor;

		/// <summary>From LANG: es... is Spanish, en... English.</summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("es") ? SystemLanguage.Spanish : lang.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		/// <summary>The level is swapped at the end of the frame.</summary>
		public static void LoadLevel(int index) {
			Engine.nextLevel = index;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) ? (int)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) ? (string)v : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Social {
		public static void ShowLeaderboardUI() {
			Engine.log.Add("leaderboard shown");
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class HideInInspector : Attribute {
	}
}
