// Plain stand-in for the Unity engine, written from what the scripts in src/ call: application, time, input,
// player prefs, resources, web requests, physics queries and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class AsyncOperation { }

	public static class Application
	{
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get; internal set; }

		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
			Host.OnExternalCall(functionName, args);
		}

		// The load takes place at the end of the frame, as in the engine.
		public static void LoadLevel(string name)
		{
			Host.s_PendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			LoadLevel(levelName);
			return new AsyncOperation();
		}

		public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Time
	{
		internal static float s_Time, s_DeltaTime;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float fixedTime { get { return s_Time; } }
	}

	public static class Screen
	{
		public static int width { get; } = 1024;
		public static int height { get; } = 768;
	}

	public enum KeyCode
	{
		None = 0, Escape = 27,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0 = 256, Keypad4 = 260, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		RightShift = 303
	}

	public class Input
	{
		internal static HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>(), s_Release = new HashSet<KeyCode>();
		internal static HashSet<string> s_ButtonsDown = new HashSet<string>(), s_ButtonsUp = new HashSet<string>();
		internal static Dictionary<string, bool> s_Buttons = new Dictionary<string, bool>();
		internal static Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		internal static bool s_Mouse;

		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get; internal set; } = "";

		public static float GetAxis(string axisName)
		{
			float v;
			return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetButton(string buttonName)
		{
			bool v;
			return s_Buttons.TryGetValue(buttonName, out v) && v;
		}

		public static bool GetButtonDown(string buttonName) { return s_ButtonsDown.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return s_ButtonsUp.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }

		// The end of a frame: what was down or up for one frame is over; a pressed key comes up the next frame, its GUI event too.
		internal static void Clear()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (KeyCode k in s_Release)
			{
				s_Held.Remove(k);
				s_Up.Add(k);
			}
			s_Release.Clear();
			s_ButtonsDown.Clear();
			s_ButtonsUp.Clear();
			inputString = "";
			Event e = Event.s_Current;
			Event.s_Current = e.m_Type == EventType.KeyDown ? new Event { m_Type = EventType.KeyUp, m_KeyCode = e.m_KeyCode, m_Shift = e.m_Shift } : new Event();
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();

		public static bool HasKey(string key) { return s_Ints.ContainsKey(key); }

		public static int GetInt(string key)
		{
			int v;
			return s_Ints.TryGetValue(key, out v) ? v : 0;
		}

		public static void SetInt(string key, int value) { s_Ints[key] = value; }
		public static void DeleteKey(string key) { s_Ints.Remove(key); }
		public static void DeleteAll() { s_Ints.Clear(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// A registered asset, else a file under Resources/ beside the program: .png as Texture2D, any other as TextAsset.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (Host.s_Assets.TryGetValue(path, out asset)) return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null) return null;
			Object o = file.EndsWith(".png")
				? new Texture2D { m_Png = File.ReadAllBytes(file) }
				: (Object)new TextAsset { m_Text = File.ReadAllText(file) };
			o.name = Path.GetFileName(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public sealed class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> m_Request;

		// A malformed address fails the request, as in the engine, rather than the caller.
		public WWW(string url)
		{
			try { m_Request = s_Client.GetStringAsync(url); }
			catch (Exception e) { m_Request = Task.FromException<string>(e); }
		}

		// The request runs on its own; a frame that waits for it takes its answer in that frame, so runs repeat.
		internal bool Wait()
		{
			try { m_Request.Wait(TimeSpan.FromSeconds(10)); }
			catch (AggregateException) { }
			return m_Request.IsCompleted;
		}

		public bool isDone { get { return Wait(); } }

		public string data { get { return Wait() && m_Request.Status == TaskStatus.RanToCompletion ? m_Request.Result : ""; } }

		// Null unless the request failed: an unreachable server, an HTTP error status or a time-out.
		public string error { get { Wait(); return m_Request.IsCanceled ? "Timed out" : m_Request.Exception?.GetBaseException().Message; } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		// The ray against every active BoxCollider, nearest hit first.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (GameObject go in Host.Scene())
			{
				if (!go.activeInHierarchy) continue;
				foreach (BoxCollider box in go.GetComponents(typeof(BoxCollider)))
				{
					float t;
					if (box.Intersect(ray, out t) && t <= best)
					{
						best = t;
						hitInfo.m_Collider = box;
						hitInfo.m_Point = ray.origin + ray.direction * t;
					}
				}
			}
			return hitInfo.m_Collider != null;
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;
	}
}
