using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// What Unity's scene files do for the scripts: objects, their components, and the inspector's
// references. Art is left blank. A public reference field left empty is filled with the object of
// the field's name (and the field's type), looked for under the component's own object first.
public class SceneBuilder {
	static readonly HashSet<string> prompts = new HashSet<string>();

	public static bool Marked(GameObject go) {
		return prompts.Contains(go.name);
	}

	public static GameObject Make(string name, GameObject parent = null, params Type[] components) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		foreach (Type t in components) {
			go.AddComponent(t);
		}
		return go;
	}

	public static GameObject At(GameObject go, float x, float y, float z) {
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	// A prompt or marker the host's 'show' lists while it is active; hidden at load.
	public static GameObject Prompt(string name, GameObject parent) {
		prompts.Add(name);
		GameObject go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	public static GameObject Button(string name, GameObject parent, GameObject target, string method, string release = null) {
		GameObject go = Make(name, parent, typeof(BoxCollider));
		tk2dUIItem item = go.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = target;
		item.SendMessageOnClickMethodName = method;
		item.SendMessageOnReleaseMethodName = release;
		return go;
	}

	public static AudioSource Sound(string name, GameObject parent, float length = 1f) {
		AudioSource s = Make(name, parent).AddComponent<AudioSource>();
		s.clipLength = length;
		return s;
	}

	public static void Wire() {
		foreach (GameObject go in Engine.Objects.ToList()) {
			foreach (Component c in go.GetComponents<Component>()) {
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					if (typeof(Object).IsAssignableFrom(f.FieldType) && (Object)f.GetValue(c) == null) {
						Object found = Lookup(go.transform, f.Name, f.FieldType);
						if (found != null) {
							f.SetValue(c, found);
						}
					}
				}
			}
		}
	}

	static Object Lookup(Transform owner, string name, Type type) {
		foreach (GameObject o in Engine.Objects.Where(o => Under(o.transform, owner)).Concat(Engine.Objects)) {
			if (o.name == name) {
				Object found = type == typeof(GameObject) ? o : (Object)o.GetComponent(type);
				if (found != null) {
					return found;
				}
			}
		}
		return null;
	}

	static bool Under(Transform t, Transform owner) {
		for (; t != null; t = t.parent) {
			if (t == owner) {
				return true;
			}
		}
		return false;
	}
}
