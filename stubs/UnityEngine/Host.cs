// Plain stand-in for the Unity engine, written from what the scripts in src/ call: the host's part.
// Not Unity API: tests, the example and any manual run use only this class to play the engine and the page.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> s_Roots = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		internal static List<Coroutine> s_EndOfFrame = new List<Coroutine>(), s_AfterFixed = new List<Coroutine>();
		internal static string s_PendingLevel;
		internal static bool s_Loading;
		internal static int s_Frame;
		// The thread that plays the frames (the one that last reset the world); as in the engine, no other may send messages.
		internal static Thread s_MainThread = Thread.CurrentThread;
		static readonly ConcurrentDictionary<string, MethodInfo> s_Methods = new ConcurrentDictionary<string, MethodInfo>();

		/// <summary>Every exception thrown inside a message or coroutine since the last Reset.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>The page's part: every Application.ExternalCall, with its arguments.</summary>
		public static event Action<string, object[]> ExternalCalled;

		/// <summary>A level load: the host builds that scene's objects here (scenes are not written).</summary>
		public static event Action<string> LevelLoading;

		/// <summary>What OnGUI drew in the last frame: "Label text @rect", "Box text @rect", "Button text @rect", "Texture name @rect".</summary>
		public static readonly List<string> Drawn = new List<string>();

		internal static void OnExternalCall(string name, object[] args) { ExternalCalled?.Invoke(name, args); }

		#region world

		/// <summary>Empties the scene, time, input, PlayerPrefs, assets and listeners of the host.</summary>
		public static void Reset()
		{
			s_MainThread = Thread.CurrentThread;
			foreach (GameObject go in s_Roots.ToList()) go.m_Destroyed = true;
			s_Roots.Clear();
			s_Destroys.Clear();
			s_Assets.Clear();
			s_EndOfFrame.Clear();
			s_AfterFixed.Clear();
			s_PendingLevel = null;
			Exceptions.Clear();
			Drawn.Clear();
			ExternalCalled = null;
			LevelLoading = null;
			Time.s_Time = Time.s_DeltaTime = 0;
			Input.Clear();
			Input.s_Up.Clear();
			Event.s_Current = new Event();
			Input.s_Mouse = false;
			Input.s_Axes.Clear();
			Input.s_Held.Clear();
			Input.s_Buttons.Clear();
			Input.mousePosition = Vector3.zero;
			GUI.s_Click = null;
			GUI.s_Typed = null;
			PlayerPrefs.DeleteAll();
			Application.loadedLevelName = "";
			QualitySettings.currentLevel = QualityLevel.Good;
			Random.s_Random = new System.Random(0);
			AudioListener.volume = 1;
		}

		/// <summary>Builds objects as a scene holds them: their scripts wake (Awake, OnEnable) once all are built and set.</summary>
		public static void Load(Action build)
		{
			bool outer = !s_Loading;
			s_Loading = true;
			try { build(); }
			finally { if (outer) s_Loading = false; }
			if (!outer) return;
			foreach (GameObject go in Scene().ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToList())
						if (c is MonoBehaviour && !((MonoBehaviour)c).m_Awoken) ((MonoBehaviour)c).Activate();
			ProcessDestroys();
		}

		/// <summary>Makes an asset that Resources.Load finds under that path (a prefab, a material, ...).
		/// A GameObject prefab leaves the scene (build and register it inside Load, so its scripts don't wake); its clones start active.</summary>
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null)
			{
				go.m_Prefab = true;
				s_Roots.Remove(go);
			}
			s_Assets[path] = asset;
		}

		/// <summary>An audio clip of the given length (the art is missing).</summary>
		public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, m_Length = length }; }

		/// <summary>A blank texture with that name.</summary>
		public static Texture2D Texture(string name) { return new Texture2D { name = name }; }

		/// <summary>Sets the length of a named animation clip of that Animation.</summary>
		public static void SetAnimationLength(Animation animation, string clip, float length) { animation[clip].m_Length = length; }

		/// <summary>The clips that an Animation or AudioSource played, in order.</summary>
		public static List<string> Played(Component c)
		{
			return c is Animation ? ((Animation)c).m_Played : ((AudioSource)c).m_Played;
		}

		/// <summary>The page calling a method of a named object, as the web player's SendMessage does.</summary>
		public static void SendMessage(string objectName, string methodName, object value)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null || !go.Send(methodName, value)) Debug.LogError("SendMessage: no " + objectName + "." + methodName);
			ProcessDestroys();
		}

		/// <summary>Sends a message to every script on the object (an animation event, for example).</summary>
		public static void Send(GameObject go, string methodName, object value = null) { go.Send(methodName, value); }

		#endregion

		#region frames

		/// <summary>Steps one frame of dt seconds.</summary>
		public static void Step(float dt = 1f / 30f)
		{
			s_Frame++;
			Time.s_DeltaTime = dt;
			Time.s_Time += dt;
			Broadcast("Start");
			Broadcast("FixedUpdate");
			ResumeAll(s_AfterFixed);
			Broadcast("Update");
			// A disabled script's coroutines go on, as in Unity.
			foreach (MonoBehaviour b in Behaviours(true).ToList())
				foreach (Coroutine c in b.m_Coroutines.ToList())
					if (!c.m_Done && !s_EndOfFrame.Contains(c) && !s_AfterFixed.Contains(c) && Ready(c)) Resume(c);
			Broadcast("LateUpdate");
			Drawn.Clear();
			GUI.BeginFrame();
			Broadcast("OnGUI");
			ResumeAll(s_EndOfFrame);
			Input.Clear();
			ProcessDestroys();
		}

		/// <summary>Steps frames for that many seconds of game time.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			float end = Time.s_Time + seconds - dt / 2;
			while (Time.s_Time < end) Step(dt);
		}

		/// <summary>Steps frames until the condition holds; false if it didn't within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000, float dt = 1f / 30f)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Step(dt);
			}
			return condition();
		}

		// A script's Start comes before its first update message, as in Unity, also for one enabled or made during the frame.
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.m_Started)
				{
					b.m_Started = true;
					Call(b, "Start");
				}
				if (message != "Start" && b.enabled) Call(b, message);
			}
		}

		// The objects as they were when the pass began, so one moved to another parent during it is not visited twice.
		static IEnumerable<MonoBehaviour> Behaviours(bool pDisabledToo = false)
		{
			foreach (GameObject go in Scene().ToList())
				foreach (Component c in go.m_Components.ToList())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && (b.enabled || pDisabledToo) && !b.m_Destroyed && b.m_Awoken && go.activeInHierarchy) yield return b;
				}
		}

		internal static IEnumerable<GameObject> Scene()
		{
			foreach (GameObject root in s_Roots.ToList())
				foreach (Transform t in root.transform.SelfAndChildren())
					if (!t.m_Destroyed) yield return t.gameObject;
		}

		// The object and the children that follow it (an inactive child and all below it stay as they were).
		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.m_Components.ToList())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_Destroyed) continue;
				if (nowActive) b.Activate();
				else
				{
					// Unity stops an object's coroutines when it is deactivated.
					foreach (Coroutine co in b.m_Coroutines) co.m_Done = true;
					b.m_Coroutines.Clear();
					if (b.enabled && b.m_Awoken) Call(b, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToList())
				if (child.gameObject.m_ActiveSelf) ActiveChanged(child.gameObject, nowActive);
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToList())
			{
				if (d.Value > Time.s_Time + 1e-4f) continue;
				s_Destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (s_PendingLevel != null) LoadPendingLevel();
		}

		static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.SelfAndChildren().Reverse().ToList())
					foreach (Component c in t.gameObject.m_Components.ToList()) DestroyComponent(c);
				foreach (Transform t in go.transform.SelfAndChildren().ToList()) t.gameObject.m_Destroyed = true;
				if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
				else s_Roots.Remove(go);
			}
			else if (o is Component)
			{
				DestroyComponent((Component)o);
				((Component)o).gameObject.m_Components.Remove((Component)o);
			}
			else o.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.m_Awoken && !b.m_Destroyed)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
				Call(b, "OnDestroy");
				foreach (Coroutine co in b.m_Coroutines) co.m_Done = true;
			}
			c.m_Destroyed = true;
		}

		static void LoadPendingLevel()
		{
			string level = s_PendingLevel;
			s_PendingLevel = null;
			foreach (GameObject go in s_Roots.ToList())
				if (!go.m_DontDestroy) DestroyNow(go);
			Application.loadedLevelName = level;
			Console.WriteLine("LoadLevel " + level);
			Load(() => LevelLoading?.Invoke(level));
			foreach (GameObject go in Scene().ToList())
				if (go.activeInHierarchy) go.Send("OnLevelWasLoaded", 0);
		}

		#endregion

		#region messages and coroutines

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			s_Methods[key] = m;
			return m;
		}

		internal static void Call(Component target, string name, object parameter = null)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { parameter };
				object result = m.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
		}

		static void Report(Exception e)
		{
			lock (Exceptions) Exceptions.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void ResumeAll(List<Coroutine> list)
		{
			List<Coroutine> now = list.ToList();
			list.Clear();
			foreach (Coroutine c in now)
				if (!c.m_Done) Resume(c);
		}

		static bool Ready(Coroutine c)
		{
			object w = c.m_Waiting;
			if (c.m_Frame == s_Frame) return false;
			if (w is WaitForSeconds) return Time.s_Time >= ((WaitForSeconds)w).m_Seconds - 1e-4f;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is WWW) return ((WWW)w).Wait();
			return true;
		}

		internal static void Resume(Coroutine c)
		{
			if (c.m_Done || c.m_Owner.m_Destroyed) return;
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				c.m_Done = true;
				c.m_Owner.m_Coroutines.Remove(c);
				return;
			}
			object w = c.m_Routine.Current;
			// The time to wait for is taken now, as Unity does.
			if (w is WaitForSeconds) w = new WaitForSeconds(Time.s_Time + ((WaitForSeconds)w).m_Seconds);
			c.m_Waiting = w;
			c.m_Frame = s_Frame;
			if (w is WaitForEndOfFrame) s_EndOfFrame.Add(c);
			else if (w is WaitForFixedUpdate) s_AfterFixed.Add(c);
		}

		#endregion

		#region objects

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		internal static object Copy(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		// A clone's fields that point into the original hierarchy point into the clone instead, as Instantiate does.
		internal static void Remap(object clone, Dictionary<object, object> map)
		{
			for (Type t = clone.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(clone);
					object mapped;
					if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(clone, mapped);
					else if (v is Array)
					{
						Array copy = (Array)((Array)v).Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) != null && map.TryGetValue(copy.GetValue(i), out mapped)) copy.SetValue(mapped, i);
						f.SetValue(clone, copy);
					}
				}
		}

		#endregion

		#region input

		/// <summary>A left click at a GUI point (origin top left), consumed by the first control under it in the next frame.</summary>
		public static void Click(float x, float y) { GUI.s_Click = new Vector2(x, y); }

		/// <summary>Text typed into the next frame's TextField.</summary>
		public static void Type(string text) { GUI.s_Typed = text; }

		/// <summary>A key pressed for the next frame: down, held, then up the frame after; the GUI events carry it too (KeyDown, then KeyUp).</summary>
		public static void Press(KeyCode key, bool shift = false)
		{
			Input.s_Down.Add(key);
			Input.s_Held.Add(key);
			Input.s_Release.Add(key);
			Event.s_Current = new Event { m_Type = EventType.KeyDown, m_KeyCode = key, m_Shift = shift };
		}

		/// <summary>Holds a key down until released.</summary>
		public static void Hold(KeyCode key, bool down)
		{
			if (down) { Input.s_Down.Add(key); Input.s_Held.Add(key); }
			else { Input.s_Held.Remove(key); Input.s_Up.Add(key); }
		}

		/// <summary>A virtual button held or released (down and up are reported for one frame).</summary>
		public static void Button(string name, bool down)
		{
			if (down) Input.s_ButtonsDown.Add(name); else Input.s_ButtonsUp.Add(name);
			Input.s_Buttons[name] = down;
		}

		/// <summary>An axis value, kept until changed.</summary>
		public static void Axis(string name, float value) { Input.s_Axes[name] = value; }

		/// <summary>Characters typed this frame (Input.inputString).</summary>
		public static void InputString(string text) { Input.inputString = text; }

		/// <summary>Mouse position and left button.</summary>
		public static void Mouse(float x, float y, bool button = false)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.s_Mouse = button;
		}

		#endregion

		#region physics

		public static void TriggerEnter(GameObject a, GameObject b) { Contact("OnTriggerEnter", a, b); }
		public static void TriggerStay(GameObject a, GameObject b) { Contact("OnTriggerStay", a, b); }
		public static void TriggerExit(GameObject a, GameObject b) { Contact("OnTriggerExit", a, b); }
		// The scripts' OnCollisionEnter take no Collision, so the other's collider is passed as for a trigger.
		public static void CollisionEnter(GameObject a, GameObject b) { Contact("OnCollisionEnter", a, b); }

		// Each side's scripts hear of the other's collider, as the engine reports a contact.
		static void Contact(string message, GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>() ?? a.AddComponent<BoxCollider>();
			Collider cb = b.GetComponent<Collider>() ?? b.AddComponent<BoxCollider>();
			if (a.activeInHierarchy) a.Send(message, cb);
			if (b.activeInHierarchy) b.Send(message, ca);
			ProcessDestroys();
		}

		#endregion
	}
}
