using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of prefab copies made once when the manager wakes, handed out by prefab name and taken
/// back instead of being destroyed.
/// </summary>
[System.Serializable]
public class PoolManager : MonoBehaviour {
	
	[System.NonSerialized]
	public static	PoolManager		instance;
	
	/// <summary>
	/// The prefabs to pool and, at the same index, how many copies of each; a prefab without an
	/// amount gets defaultBufferAmount.
	/// </summary>
	public	GameObject[]	objectPrefabs;
	public	int[]			amountToBuffer;
	public	int				defaultBufferAmount = 3;
	
	private	Dictionary<string, List<GameObject>>	pooled = new Dictionary<string, List<GameObject>>();
	private	Dictionary<string, List<GameObject>>	every = new Dictionary<string, List<GameObject>>();
	
	public virtual void Awake()
	{
		instance = this;
		for (int i = 0; i < objectPrefabs.Length; i++)
		{
			string type = objectPrefabs[i].name;
			pooled[type] = new List<GameObject>();
			every[type] = new List<GameObject>();
			int amount = (amountToBuffer != null && i < amountToBuffer.Length) ? amountToBuffer[i] : defaultBufferAmount;
			for (int n = 0; n < amount; n++)
				PoolObject(NewObject(i));
		}
	}
	
	private GameObject NewObject(int prefab)
	{
		GameObject clone = Instantiate(objectPrefabs[prefab]) as GameObject;
		clone.name = objectPrefabs[prefab].name;
		every[clone.name].Add(clone);
		return clone;
	}
	
	/// <summary>
	/// Hands out a pooled object of that prefab name, made active. When none is left, onlyPooled
	/// gives null; otherwise a new copy is made. An unknown name gives null.
	/// </summary>
	public virtual GameObject GetObjectForType(string objectType, bool onlyPooled)
	{
		List<GameObject> pool;
		if (!pooled.TryGetValue(objectType, out pool))
			return null;
		if (pool.Count > 0)
		{
			GameObject pooledObject = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			pooledObject.SetActiveRecursively(true);
			return pooledObject;
		}
		if (onlyPooled)
			return null;
		return NewObject(System.Array.FindIndex(objectPrefabs, p => p.name == objectType));
	}
	
	/// <summary>
	/// Deactivates the object and takes it back into the pool of its name.
	/// </summary>
	public virtual void PoolObject(GameObject obj)
	{
		List<GameObject> pool;
		if (!pooled.TryGetValue(obj.name, out pool))
			return;
		obj.SetActiveRecursively(false);
		if (!pool.Contains(obj))
			pool.Add(obj);
	}
	
	/// <summary>
	/// A new list of every object of that type, handed out or not.
	/// </summary>
	public virtual List<GameObject> GetPoolForType(string objectType)
	{
		List<GameObject> objects;
		if (!every.TryGetValue(objectType, out objects))
			return new List<GameObject>();
		return new List<GameObject>(objects);
	}
}
