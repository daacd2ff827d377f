// Stand-in for the extension-method object pool: CreatePool, Spawn and Recycle. A recycled instance is
// kept inactive and handed out again by the next Spawn of its prefab; a new one is copied from the prefab.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool {
	static Dictionary<Component, List<Component>> pooled = new Dictionary<Component, List<Component>>();
	static Dictionary<GameObject, Component> prefabOf = new Dictionary<GameObject, Component>();

	public static void CreatePool<T>(this T prefab) where T : Component {
		pooled[prefab] = new List<Component>();
	}

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component {
		List<Component> free = pooled[prefab];
		T obj;
		if (free.Count > 0) {
			obj = (T)free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		} else {
			obj = Object.Instantiate(prefab);
			prefabOf[obj.gameObject] = prefab;
		}
		obj.transform.position = position;
		obj.gameObject.SetActive(true);
		return obj;
	}

	/// <summary>
	/// An object that no pool spawned is only deactivated.
	/// </summary>
	public static void Recycle<T>(this T obj) where T : Component {
		Component prefab;
		if (prefabOf.TryGetValue(obj.gameObject, out prefab) && !pooled[prefab].Contains(obj)) {
			pooled[prefab].Add(obj);
		}
		obj.gameObject.SetActive(false);
	}
}
