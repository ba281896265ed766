// Stand-in for the object pool script the game used (a third-party script): inactive copies of a
// prefab kept ready, handed out by Spawn and taken back by RecycleAll.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool {
	static readonly Dictionary<GameObject, Stack<GameObject>> pooled = new Dictionary<GameObject, Stack<GameObject>>();
	static readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

	static Stack<GameObject> Pool(GameObject prefab) {
		if(!pooled.TryGetValue(prefab, out var pool)) pooled[prefab] = pool = new Stack<GameObject>();
		return pool;
	}

	public static void CreatePool(this GameObject prefab, int count) {
		for(int i = 0; i < count; i++) {
			var copy = Object.Instantiate(prefab);
			copy.SetActive(false);
			Pool(prefab).Push(copy);
		}
	}

	// A pooled copy, or a new one when none is left, made active.
	public static GameObject Spawn(this GameObject prefab) {
		var pool = Pool(prefab);
		var copy = pool.Count > 0 ? pool.Pop() : Object.Instantiate(prefab);
		copy.SetActive(true);
		spawned[copy] = prefab;
		return copy;
	}

	public static void RecycleAll() {
		foreach(var pair in spawned) {
			pair.Key.SetActive(false);
			Pool(pair.Value).Push(pair.Key);
		}
		spawned.Clear();
	}
}
