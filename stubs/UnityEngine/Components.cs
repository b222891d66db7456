// Stand-in for the Unity engine's built-in components and assets: Camera, colliders, Rigidbody, Renderer, audio, textures, Animation, Physics.Raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		// The first enabled camera on an active object tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.objects)
				{
					if (go.dead || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c == null || !c.enabled) continue;
					if (go.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		// Plain orthographic mapping: the screen centre is the camera position, half the screen height is orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = orthographicSize / (Screen.height * 0.5f);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width * 0.5f) * k, c.y + (p.y - Screen.height * 0.5f) * k, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float k = (Screen.height * 0.5f) / orthographicSize;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * k + Screen.width * 0.5f, (p.y - c.y) * k + Screen.height * 0.5f, p.z - c.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		// Axis-aligned box: position + center * lossy scale, size * lossy scale.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, z = Vector3.Scale(size, s);
				return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(z.x), Math.Abs(z.y), Math.Abs(z.z)));
			}
		}
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}
	// Holds what scripts set; no simulation.
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 velocity;
		public void AddForce(Vector3 force) { }
		public void AddTorque(Vector3 torque) { }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public class Renderer : Component { public bool enabled = true; }

	public class AudioClip : Object { }
	// Plays nothing: a clip "plays" while looping, else ends at once (placeholder clips have no length).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool playing;
		public bool isPlaying { get { return playing && clip != null && loop; } }
		public void Play() { playing = true; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Texture : Object { }
	// No image is decoded.
	public class Texture2D : Texture
	{
		public void Compress(bool highQuality) { }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes { get { return data; } }
	}

	// Plays nothing: no clip lasts a frame.
	public class Animation : Behaviour
	{
		public bool Play() { return true; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		// Built-in layers as in Unity; any other name gets the next free number (8 up) on first ask.
		public static int NameToLayer(string layerName)
		{
			lock (names)
			{
				int i = names.IndexOf(layerName);
				if (i >= 0) return i;
				if (names.Count >= 32) return -1;
				names.Add(layerName);
				return names.Count - 1;
			}
		}
	}

	public static class Physics
	{
		// Tests the ray against the boxes of active, enabled BoxColliders in the mask; the nearest hit wins.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool found = false;
			float best = maxDistance;
			foreach (GameObject go in Engine.objects)
			{
				if (go.dead || !go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
				foreach (Component c in go.components)
				{
					BoxCollider box = c as BoxCollider;
					if (box == null || !box.enabled) continue;
					Bounds b = box.bounds;
					float t;
					if (!Slab(origin, d, b.min, b.max, out t) || t > best) continue;
					best = t;
					found = true;
					hitInfo = new RaycastHit { point = origin + d * t };
				}
			}
			return found;
		}
		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tmin)
		{
			tmin = float.NegativeInfinity;
			float tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			return tmin >= 0f; // a ray that starts inside a box does not hit it, as in Unity
		}
	}
}
