// Plain stand-in for the Unity engine, written from what the scripts in src/ call: objects, components,
// the transform hierarchy and the messages that the engine sends by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 13 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";

		public string name
		{
			get { Component c = this as Component; return c != null && c.m_GameObject != null ? c.m_GameObject.name : m_Name; }
			set { Component c = this as Component; if (c != null && c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value; }
		}
		public HideFlags hideFlags { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && m_Destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.Scene())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = source.Clone(position, rotation);
			if (original is GameObject) return clone;
			return clone.m_Components[source.m_Components.IndexOf((Component)original)];
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (Thread.CurrentThread != Host.s_MainThread) throw new InvalidOperationException("BroadcastMessage can only be called from the main thread.");
			bool received = false;
			foreach (Transform t in m_GameObject.transform.SelfAndChildren())
				if (t.gameObject.activeInHierarchy)
					received |= t.gameObject.Send(methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (m_GameObject != null && m_GameObject.activeInHierarchy && this is MonoBehaviour && ((MonoBehaviour)this).m_Awoken)
				{
					if (value) ((MonoBehaviour)this).Activate();
					else Host.Call(this, "OnDisable");
				}
			}
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator m_Routine;
		internal object m_Waiting;
		internal bool m_Done;
		internal int m_Frame;
		internal MonoBehaviour m_Owner;
	}

	public sealed class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate { }

	public sealed class WaitForEndOfFrame { }

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		internal List<Coroutine> m_Coroutines = new List<Coroutine>();

		// Awake once, then OnEnable, when the object is active.
		internal void Activate()
		{
			if (!m_Awoken)
			{
				m_Awoken = true;
				Host.Call(this, "Awake");
			}
			if (enabled && !m_Destroyed && m_GameObject.activeInHierarchy) Host.Call(this, "OnEnable");
		}

		/// <summary>
		/// Starts the routine even on an inactive object, whereas Unity refuses there and logs that
		/// the coroutine couldn't be started because the game object is inactive.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_Routine = routine, m_Owner = this };
			m_Coroutines.Add(c);
			Host.Resume(c);
			return c;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				// A name with no matching method is skipped silently by Host.Call, whereas Unity
				// logs that the invoked method couldn't be called.
				Host.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true, m_DontDestroy, m_Prefab;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_GameObject = this;
			m_Components.Add(t);
			tag = "Untagged";
			Host.s_Roots.Add(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity reports an error when the tag is not
		/// defined in its tag list.
		/// </summary>
		public string tag { get; set; }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		internal bool activeInHierarchy
		{
			get { return m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return m_ActiveSelf; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in transform.SelfAndChildren().ToList()) t.gameObject.SetActive(state);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Scene())
				if (go.activeInHierarchy && go.PathMatches(name)) return go;
			return null;
		}

		bool PathMatches(string path)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			Transform t = transform;
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.name != parts[i]) return false;
				t = t.parent;
			}
			return !rooted || t == null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that was never defined gives an empty array here, unlike Unity, which throws
			// for an undefined tag.
			return Host.Scene().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type type = Host.FindType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no script named " + className);
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy && !m_Prefab && !Host.s_Loading) ((MonoBehaviour)c).Activate();
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return transform.SelfAndChildren()
				.Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren(typeof(T), false).Cast<T>().ToArray();
		}

		// SendMessage's work: every script on this object that has the method.
		internal bool Send(string methodName, object parameter)
		{
			bool received = false;
			foreach (Component c in m_Components.ToList())
				if (c is MonoBehaviour && !c.m_Destroyed && Host.Method(c.GetType(), methodName) != null)
				{
					received = true;
					Host.Call(c, methodName, parameter);
				}
			return received;
		}

		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CopyTree(this, null, map);
			clone.name = name + "(Clone)";
			foreach (object o in map.Values)
				if (o is Component) Host.Remap(o, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (m_Prefab) clone.m_ActiveSelf = true;
			if (clone.activeInHierarchy) Host.ActiveChanged(clone, true);
			return clone;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_ActiveSelf = source.m_ActiveSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			Transform t = copy.transform;
			t.m_LocalScale = source.transform.m_LocalScale;
			map[source.transform] = t;
			if (parent != null) t.parent = parent;
			t.m_LocalPosition = source.transform.m_LocalPosition;
			t.m_LocalRotation = source.transform.m_LocalRotation;
			foreach (Component c in source.m_Components.Skip(1))
			{
				// MemberwiseClone copies every field, private and unserialized ones too, and
				// leaves reference fields such as lists shared with the original unless Remap maps
				// them or copies them as arrays. Unity's Instantiate copies only serialized
				// fields, gives lists their own copies and leaves the other fields as a new
				// instance has them.
				Component cc = (Component)Host.Copy(c);
				cc.m_GameObject = copy;
				if (cc is MonoBehaviour)
				{
					((MonoBehaviour)cc).m_Awoken = ((MonoBehaviour)cc).m_Started = false;
					((MonoBehaviour)cc).m_Coroutines = new List<Coroutine>();
				}
				// A clone's plays are its own.
				else if (cc is Animation) ((Animation)cc).m_Played = new List<string>();
				else if (cc is AudioSource) ((AudioSource)cc).m_Played = new List<string>();
				copy.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.m_Children.ToList()) CopyTree(child.gameObject, t, map);
			return copy;
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = new Vector3(1, 1, 1);
		internal List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				else Host.s_Roots.Remove(gameObject);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				else Host.s_Roots.Add(gameObject);
				position = p;
				rotation = r;
			}
		}

		internal Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		internal Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : Quaternion.Mul(m_Parent.rotation, m_LocalRotation); }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Mul(m_Parent.rotation.inverse, value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return Quaternion.Mul(rotation, Vector3.forward); } }

		public Vector3 TransformPoint(Vector3 p) { return position + Quaternion.Mul(rotation, Vector3.Scale(lossyScale, p)); }
		public Vector3 TransformDirection(Vector3 d) { return Quaternion.Mul(rotation, d); }

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Mul(rotation.inverse, p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
		public void Rotate(Vector3 eulerAngles) { m_LocalRotation = Quaternion.Mul(m_LocalRotation, Quaternion.Euler(eulerAngles)); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.m_Children.FirstOrDefault(c => c.name == part && !c.m_Destroyed);
				if (t == null) return null;
			}
			return t;
		}

		internal IEnumerable<Transform> SelfAndChildren()
		{
			yield return this;
			foreach (Transform c in m_Children.ToList())
				foreach (Transform d in c.SelfAndChildren()) yield return d;
		}

		public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }
	}
}
