// Stand-in for the pooling plugin's ObjectPoolExtensions: pools prefabs and takes objects back.
using UnityEngine;

public static class ObjectPoolExtensions {
	public static void CreatePool<T>(T prefab) where T : Component { }

	public static void Recycle<T>(this T obj) where T : Component {
		obj.gameObject.SetActive(false);
	}
}
