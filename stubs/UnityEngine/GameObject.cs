// Stand-in for the Unity engine's GameObject and Transform: objects, components, activity, messages and a plain transform tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep, _active = true;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// The layer number is not range-checked here; Unity rejects values outside 0 to 31.
		/// </summary>
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform._go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !dead && (transform._parent == null || transform._parent._go.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (_active == value) return;
			Engine.ChangeActivity(transform, () => _active = value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Engine.Attach(this, type);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) Engine.Wake(mb);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T) return (T)(object)c; return default(T); }
		public Component GetComponent(string type) { foreach (Component c in components) if (c.GetType().Name == type) return c; return null; }
		public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (c is T) l.Add((T)(object)c); return l.ToArray(); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public T GetComponentInChildren<T>() { T[] a = GetComponentsInChildren<T>(false); return a.Length > 0 ? a[0] : default(T); }
		public Component GetComponentInChildren(Type type) { Component[] a = GetComponentsInChildren(type, false); return a.Length > 0 ? a[0] : null; }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> l = new List<Component>();
			foreach (Transform t in Engine.Subtree(transform))
				if (includeInactive || t._go.activeInHierarchy) l.AddRange(t._go.GetComponents(type));
			return l.ToArray();
		}

		public void SendMessage(string methodName) { Report(Deliver(methodName, null, false), methodName); }
		public void SendMessage(string methodName, object value) { Report(Deliver(methodName, value, true), methodName); }

		// Messages go to active objects only, to every script on them (enabled or not), as in Unity.
		internal bool Deliver(string method, object value, bool hasArg)
		{
			if (dead || !activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.dead && mb.Call(method, value, hasArg)) got = true;
			}
			return got;
		}
		void Report(bool got, string method)
		{
			if (!got && activeInHierarchy) Debug.LogError("SendMessage " + method + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.dead || !go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i > 0 && t._parent != null && t._parent._go.name == path[i - 1]) { t = t._parent; i--; }
				if (i == 0 && (!name.StartsWith("/") || t._parent == null)) return go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag simply gives an empty array in this stub, unlike Unity, which
			// throws.
			return Engine.objects.FindAll(g => !g.dead && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	// Positions are stored values: world = parent world + local * parent scale (rotation does not move children).
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		internal Transform() { }
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// The world position, rotation and scale stay, as in Unity.
		public Transform parent { get { return _parent; } set { SetParent(value); } }
		void SetParent(Transform p)
		{
			if (p == _parent) return;
			for (Transform t = p; t != null; t = t._parent) if (t == this) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Engine.ChangeActivity(this, () =>
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = p;
				if (p != null) p.children.Add(this);
			});
			position = pos;
			rotation = rot;
			Vector3 ps = p != null ? p.lossyScale : Vector3.one;
			localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(localPosition, _parent.lossyScale); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 d = value - _parent.position, s = _parent.lossyScale;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		// In the object's own axes, as Unity's default Space.Self.
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here, not the
		/// UnityException that Unity throws.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (!c.dead && c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
