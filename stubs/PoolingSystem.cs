// Stand-in for the pooling plugin's PoolingSystem: makes objects from the scene's prefabs by name.
using UnityEngine;

public class PoolingSystem : MonoBehaviour {
	public static PoolingSystem Instance;
	public GameObject[] prefabs = new GameObject[0];

	void Awake() { Instance = this; }

	public GameObject InstantiateAPS(string name) {
		foreach (GameObject p in prefabs) {
			if (p != null && p.name == name) {
				GameObject go = (GameObject)Instantiate(p, p.transform.position, p.transform.rotation);
				go.SetActive(true);
				return go;
			}
		}
		return null;
	}
}
