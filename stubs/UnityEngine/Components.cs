// Stand-in for the UnityEngine game engine (not available here): assets and built-in components.
// Rendering, sound and physics are kept as state, not pixels, samples or simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezeRotation = 112 }

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class PhysicMaterial : Object { }
	public class GUISkin : Object { }

	public class AudioClip : Object
	{
		/// <summary>Length in seconds; the host sets it.</summary>
		public float length;
	}

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0];
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); }

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color") color = value;
			else colors[propertyName] = value;
		}

		public void CopyPropertiesFromMaterial(Material m)
		{
			color = m.color;
			mainTexture = m.mainTexture;
			colors = new Dictionary<string, Color>(m.colors);
		}

		/// <summary>
		/// Only the main colour is blended here. Unity's Material.Lerp also blends the material's
		/// other colour and float properties.
		/// </summary>
		public void Lerp(Material start, Material end, float t) { color = Color.Lerp(start.color, end.color, t); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool ownMaterial;

		// The first read gives the renderer its own copy of its material, as in the engine.
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null)
				{
					sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = false; }
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool ownMesh;

		public Mesh mesh
		{
			get
			{
				if (!ownMesh && sharedMesh != null)
				{
					sharedMesh = new Mesh { name = sharedMesh.name + " Instance", uv = (Vector2[])sharedMesh.uv.Clone() };
					ownMesh = true;
				}
				return sharedMesh;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public float characterSize = 1f;
	}

	/// <summary>A box collider: centre and size in the object's own space.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public PhysicMaterial sharedMaterial;
		/// <summary>
		/// The getter hands back the shared material itself. In Unity, reading Collider.material
		/// makes a copy of the material for this collider, assigns it and returns it.
		/// </summary>
		public PhysicMaterial material { get { return sharedMaterial; } set { sharedMaterial = value; } }

		// Nearest crossing of the ray, worked out in the object's own space.
		internal virtual bool Cross(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformVector(ray.direction);
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (Math.Abs(os[i]) > hs[i]) return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			if (tMax < Math.Max(tMin, 0f)) return false;
			distance = Math.Max(tMin, 0f);
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override bool Cross(Ray ray, out float distance)
		{
			distance = 0f;
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformVector(ray.direction);
			float a = Vector3.Dot(d, d), b = 2f * Vector3.Dot(o, d), c = Vector3.Dot(o, o) - radius * radius;
			float disc = b * b - 4f * a * c;
			if (a < 1e-12f || disc < 0f) return false;
			float sq = (float)Math.Sqrt(disc);
			float t1 = (-b - sq) / (2f * a), t2 = (-b + sq) / (2f * a);
			if (t2 < 0f) return false;
			distance = t1 >= 0f ? t1 : 0f;
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		[NonSerialized] public bool sleeping;

		/// <summary>
		/// The velocity changes at once here, and no physics step ever integrates it. Unity applies
		/// a force during its next physics update, so the velocity read back right after AddForce
		/// is still the old one.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Force: velocity += force / mass * Engine.frameTime; break;
				default: velocity += force * Engine.frameTime; break;
			}
			sleeping = false;
		}

		public void Sleep() { sleeping = true; }
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	/// <summary>Filled in by the host, which delivers collisions itself.</summary>
	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return gameObject.transform; } }
	}

	public class SpringJoint : Component
	{
		public Vector3 anchor;
		public float breakForce = Mathf.Infinity;
		public Rigidbody connectedBody;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool playOnAwake = true;
		public bool bypassEffects;
		public bool ignoreListenerVolume;
		public int timeSamples;
		[NonSerialized] bool playing;
		[NonSerialized] double startedAt;

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startedAt = Engine.realtime;
		}

		public void Stop() { playing = false; }

		/// <summary>
		/// Pitch is ignored and timeSamples never advances, so a clip that doesn't loop counts as
		/// playing for exactly its length in real seconds. In Unity, a higher pitch ends the clip
		/// sooner.
		/// </summary>
		public bool isPlaying { get { return playing && (loop || clip.length <= 0f || Engine.realtime - startedAt < clip.length); } }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Animation : Behaviour
	{
		/// <summary>Length of the clip in seconds; the host sets it.</summary>
		public float length;
		[NonSerialized] double startedAt = double.NegativeInfinity;

		public bool Play()
		{
			startedAt = Engine.time;
			return true;
		}

		public bool isPlaying { get { return Engine.time - startedAt < length - 1e-6; } }
	}

	/// <summary>An orthographic camera; the projection comes from orthographicSize and the screen's aspect.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / halfWidth + 1f) * 0.5f * Screen.width, (local.y / orthographicSize + 1f) * 0.5f * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 local = new Vector3((s.x / Screen.width * 2f - 1f) * halfWidth, (s.y / Screen.height * 2f - 1f) * orthographicSize, s.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), transform.forward);
		}
	}
}
