// Stand-in for the Unity engine's Instantiate: a deep copy of the object tree, its components and their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneAsset();
			List<KeyValuePair<Object, Object>> pairs = new List<KeyValuePair<Object, Object>>();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src.transform, null, map, pairs);
			root.name = src.name + "(Clone)";
			foreach (var p in pairs) if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			foreach (Transform t in Engine.Subtree(root.transform))
				foreach (Component c in t._go.components.ToArray())
					if (c is MonoBehaviour && !c.dead && t._go.activeInHierarchy) Engine.Wake((MonoBehaviour)c);
			return map[original];
		}

		static GameObject CopyTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Object, Object>> pairs)
		{
			GameObject go = new GameObject(src.name) { tag = src._go.tag, layer = src._go.layer };
			go._active = src._go._active;
			Transform t = go.transform;
			t.localPosition = src.localPosition;
			t.localRotation = src.localRotation;
			t.localScale = src.localScale;
			if (parent != null) { t._parent = parent; parent.children.Add(t); }
			map[src._go] = go;
			map[src] = t;
			foreach (Component c in src._go.components)
			{
				if (c is Transform || c.dead) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._go = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Object, Object>(c, n));
			}
			foreach (Transform child in src.children) if (!child.dead) CopyTree(child, t, map, pairs);
			return go;
		}

		// Scripts: public (not [NonSerialized]) and [SerializeField] fields of types Unity serializes. Engine components: all their fields.
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			bool script = src is MonoBehaviour;
			Type stop = script ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : typeof(Component);
			for (Type t = src.GetType(); t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
					if (!f.IsInitOnly && (!script || Serialized(f))) f.SetValue(dst, Copy(f.GetValue(src), map, 0));
			if (src is Behaviour) ((Behaviour)dst)._enabled = ((Behaviour)src)._enabled;
		}
		static bool Serialized(FieldInfo f)
		{
			return ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType);
		}
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Object).Assembly) return t.IsValueType;
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == typeof(Object).Assembly)) return v;
			Array a = v as Array;
			if (a != null)
			{
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map, depth), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) l.Add(Copy(x, map, depth));
				return l;
			}
			if (!Serializable(t)) return v;
			if (depth > 7) return null;
			// A nested class is made without running its constructor. Its fields that Unity does
			// not serialize keep the original's values, shared by reference, whereas Unity's own
			// copy by serialization does not carry those fields over.
			object n = RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(All))
					f.SetValue(n, Serialized(f) ? Copy(f.GetValue(v), map, depth + 1) : f.GetValue(v));
			return n;
		}
	}
}
