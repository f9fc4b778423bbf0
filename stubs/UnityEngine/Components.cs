// Plain stand-in for the Unity engine, written from what the scripts in src/ call: the built-in components and
// assets. There is no renderer, sound or physics simulation: they hold their values, and Play records the clip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	// The host gives no animation clip: a blank one lasts no time.
	public sealed class AnimationClip : Object
	{
		public float length { get { return 0; } }
	}

	public sealed class AnimationState
	{
		internal float m_Length;
		public float length { get { return m_Length; } }
		public float speed { get; set; } = 1f;
	}

	public sealed class Animation : Behaviour
	{
		internal List<string> m_Played = new List<string>();
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		/// <summary>
		/// Any name gives a state here, made on first use with length 0 and speed 1 and kept for
		/// later calls, unlike Unity, which gives null for a name the component has no clip for.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play() { return Play(clip != null ? clip.name : ""); }

		/// <summary>
		/// Every name is recorded and reported as played here, unlike Unity, which returns false
		/// when no clip has that name.
		/// </summary>
		public bool Play(string animation)
		{
			m_Played.Add(animation);
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { m_Played.Add(animation); }
		/// <summary>
		/// Stop does nothing here and leaves the record as it is, unlike Unity, which stops every
		/// animation the component is playing.
		/// </summary>
		public void Stop() { }
	}

	public sealed class AudioClip : Object
	{
		internal float m_Length;
		public float length { get { return m_Length; } }
	}

	public sealed class AudioSource : Behaviour
	{
		internal List<string> m_Played = new List<string>();

		public AudioClip clip { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;

		public void Play() { m_Played.Add(clip != null ? clip.name : ""); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { m_Played.Add(clip != null ? clip.name : ""); }
		public void Stop() { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public sealed class Camera : Behaviour
	{
		const float TAN_HALF_FOV = 0.57735f; // a 60 degree field of view

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.camera != null && go.camera.enabled) return go.camera;
				return null;
			}
		}

		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		Vector3 Direction(Vector3 p)
		{
			float aspect = pixelWidth / pixelHeight;
			return new Vector3((p.x / pixelWidth * 2 - 1) * TAN_HALF_FOV * aspect, (p.y / pixelHeight * 2 - 1) * TAN_HALF_FOV, 1);
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, Quaternion.Mul(transform.rotation, Direction(position))); }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + Quaternion.Mul(transform.rotation, Direction(position) * position.z); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Mul(transform.rotation.inverse, position - transform.position);
			if (Math.Abs(local.z) < 1e-5f) return new Vector3(pixelWidth / 2, pixelHeight / 2, 0);
			float aspect = pixelWidth / pixelHeight;
			return new Vector3((local.x / (local.z * TAN_HALF_FOV * aspect) + 1) * pixelWidth / 2,
				(local.y / (local.z * TAN_HALF_FOV) + 1) * pixelHeight / 2, local.z);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		// Slab test in the box's own space; a box scaled to nothing is not hit.
		internal bool Intersect(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 s = transform.lossyScale;
			if (s.x == 0 || s.y == 0 || s.z == 0) return false;
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.MinValue, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (Math.Abs(os[i]) > hs[i]) return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return false;
			distance = Math.Max(near, 0);
			return true;
		}
	}

	public sealed class CharacterController : Collider
	{
		public Vector3 center { get; set; }
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool freezeRotation { get; set; }
		public bool isKinematic { get; set; }

		/// <summary>
		/// The force methods do nothing, and velocity changes only when it is set, unlike Unity,
		/// whose physics step moves the body by the forces added.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
		public void AddForce(Vector3 force) { }
		public void AddForce(float x, float y, float z) { }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 anchor { get; set; }
	}

	public sealed class HingeJoint : Joint { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material[] materials { get; set; } = new Material[0];
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class SkinnedMeshRenderer : Renderer { }

	public sealed class Light : Behaviour { }

	public sealed class Projector : Behaviour { }

	public sealed class ParticleEmitter : Component
	{
		public bool emit { get; set; }
	}

	public sealed class ParticleAnimator : Component
	{
		public Vector3 force { get; set; }
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
	}

	public sealed class GUIText : Behaviour { }

	public sealed class Shader : Object { }

	public sealed class Material : Object
	{
		public Material(string contents) { }

		public Shader shader { get; set; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Vector2[] uv { get; set; }
		public Color[] colors { get; set; }
		public int[] triangles { get; set; }

		public void RecalculateBounds() { }
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		internal byte[] m_Png;

		internal Texture2D() { }

		/// <summary>
		/// Gives the bytes the host stored, or null if none were stored, unlike Unity, which
		/// encodes the texture's pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return m_Png; }
	}

	public sealed class Font : Object { }

	public sealed class TextAsset : Object
	{
		internal string m_Text;
		public string text { get { return m_Text; } }
	}
}
