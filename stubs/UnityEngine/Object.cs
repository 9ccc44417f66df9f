// Stand-in for Unity's Object: name, Instantiate (clones a hierarchy), FindObjectOfType, destroyed == null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(src, null, map, sources);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			foreach (Component c in sources)
			{
				Component d = (Component)map[c];
				// Unlike Unity, private fields marked SerializeField in the game's classes are not
				// copied, because only their public fields qualify.
				for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					bool all = t.Assembly == typeof(Object).Assembly;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Unity copies serialized fields: public ones of the game's classes; the stand-ins copy all.
						if ((all || f.IsPublic) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
							f.SetValue(d, Map(f.GetValue(c), map));
					}
				}
				if (c is Behaviour) ((Behaviour)d).isEnabled = ((Behaviour)c).isEnabled;
			}
			if (root.activeInHierarchy && !Engine.loading) Engine.Activate(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject g = new GameObject(s.name);
			g.active = s.active;
			g.tag = s.tag;
			g.layer = s.layer;
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.SetParent(parent, false);
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localRotation = s.transform.localRotation;
			g.transform.localScale = s.transform.localScale;
			foreach (Component c in s.components)
			{
				if (c is Transform) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.go = g;
				g.components.Add(d);
				map[c] = d;
				sources.Add(c);
			}
			foreach (Transform child in s.transform.children) CloneTree(child.gameObject, g.transform, map, sources);
			return g;
		}

		// References into the cloned hierarchy point to the clones; collections and serializable
		// classes are copied; each Material is copied (Unity gives each renderer its own instance).
		static object Map(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (o != null)
			{
				Object m;
				if (map.TryGetValue(o, out m)) return m;
				return o is Material ? new Material { color = ((Material)o).color } : o;
			}
			Delegate del = v as Delegate;
			if (del != null)
			{
				Delegate result = null;
				foreach (Delegate d in del.GetInvocationList())
				{
					object target = d.Target;
					if (target is Object) target = Map(target, map);
					else if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) target = Closure(target, map);
					result = Delegate.Combine(result, target == d.Target ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method));
				}
				return result;
			}
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(arr.GetValue(i), map), i);
				return copy;
			}
			if (v is IList)
			{
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) list.Add(Map(e, map));
				return list;
			}
			if (v is IDictionary)
			{
				// Dictionary fields are copied into the clone here, unlike Unity, which does not
				// serialize dictionaries.
				IDictionary dict = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in (IDictionary)v) dict[Map(e.Key, map)] = Map(e.Value, map);
				return dict;
			}
			if (v.GetType().IsDefined(typeof(SerializableAttribute), false) && v.GetType().Assembly != typeof(object).Assembly) return CopyFields(v, map);
			return v;
		}

		// A public-field copy of a [Serializable] class of the game.
		static object CopyFields(object v, Dictionary<Object, Object> map)
		{
			object copy = Clone(v);
			foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				f.SetValue(copy, Map(f.GetValue(v), map));
			return copy;
		}

		// A lambda's captured objects that were cloned point to their clones (in a copy of the closure).
		static object Closure(object v, Dictionary<Object, Object> map)
		{
			object copy = null;
			foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Object o = f.GetValue(v) as Object, m;
				if (!(o is null) && map.TryGetValue(o, out m)) f.SetValue(copy = copy ?? Clone(v), m);
			}
			return copy ?? v;
		}

		static object Clone(object v)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// Active objects only; the component need not be enabled.
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Engine.Objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// This compares reference identity only. Unity's Equals, like its ==, treats a destroyed
		/// object as equal to null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
	}
}
