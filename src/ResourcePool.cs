/*
 * Object pool for one prefab. Start fills it with poolSize inactive copies, and GetObjectFromPool
 * reactivates a free copy or creates a new one up to poolMaximumSize. DeactivatePoolObject hides
 * returned objects, or destroys them once the pool has grown past poolCutOffSize. Every pool joins
 * the static pools list in Awake and leaves it in OnDestroy, and FindPoolByPrefab uses that list
 * to share one pool per prefab, creating a new pool on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class ResourcePool : MonoBehaviour {
	
	//should not dynamically expand further than poolCutOffSize
	public ResourcePoolObj poolObjectPrefab;
	/// <summary>
	/// PoolStart raises both limits to at least poolSize; for example, poolSize 100 with the
	/// defaults gives a cutoff of 100 and a maximum of 500.
	/// </summary>
	public int poolSize = 15;
	public int poolCutOffSize = 75;
	public int poolMaximumSize = 500;
	public List<ResourcePoolObj> pool;
	
	public static List<ResourcePool> pools;
	
	void Awake() {
		PoolAwake();
	}

	protected ResourcePoolObj CreatePoolObject() {
		ResourcePoolObj newPoolObject = ((GameObject)Instantiate(poolObjectPrefab.gameObject)).GetComponent<ResourcePoolObj>();
		pool.Add(newPoolObject);
		newPoolObject.FirstCreation(this);
		return newPoolObject;
	}

	public void DeactivatePoolObject(ResourcePoolObj poolObject) {
		// Above the cutoff, a returned object is destroyed instead of kept, which shrinks the pool
		// back toward the cutoff.
		if (pool.Count > poolCutOffSize) {
			pool.Remove(poolObject);
			Destroy(poolObject.gameObject);
		} else {
			poolObject.gameObject.SetActive(false);
		}
	}
		
	public static ResourcePool FindPoolByPrefab(ResourcePoolObj searchPrefab) {
		if (searchPrefab == null) {
			return null;
		}
		if (pools != null) {
			foreach (ResourcePool pool in pools) {
				if (pool.poolObjectPrefab == searchPrefab) {
					return pool;
				}
			}	
		} else {
			pools = new List<ResourcePool>();
		}
		// The new pool registers itself in its own Awake when the component is added, and creates
		// its objects in Start.
		GameObject newPool = new GameObject();
		newPool.name = "pool " + searchPrefab.name;
		ResourcePool thisPool = newPool.AddComponent<ResourcePool>();
		thisPool.poolObjectPrefab = searchPrefab;
		return thisPool;
	}
	
	public ResourcePoolObj GetObjectFromPool() {
		float stamp = Time.timeSinceLevelLoad;
		foreach (ResourcePoolObj poolObject in pool) {
			// An inactive object only becomes eligible again 0.1 seconds after its removal.
			if (stamp > poolObject.removedTime + 0.1f && !poolObject.gameObject.activeSelf) {
				poolObject.gameObject.SetActive(true);
				poolObject.ResetAll();
				return poolObject;
			}
		}
		if (pool.Count < poolMaximumSize) {
			ResourcePoolObj newPoolObject = CreatePoolObject();
			newPoolObject.ResetAll();
			return newPoolObject;
		} else {
			// When the pool is at poolMaximumSize with nothing free, callers get null.
			return null;
		}
	}

	public ResourcePoolObj GetObjectFromPool(Vector3 position, Quaternion rotation) {
		ResourcePoolObj objForUse = GetObjectFromPool();
		if (objForUse != null) {
			objForUse.myTransform.position = position;
			objForUse.myTransform.rotation = rotation;
		}
		return objForUse;
	}

	void OnDestroy() {
		pools.Remove(this);
	}
	
	protected void PoolAwake() {
		if (pools == null) {
			pools = new List<ResourcePool>();
		}
		pools.Add(this);
	}
	
	protected void PoolStart() {
		if (poolObjectPrefab != null) {
			pool = new List<ResourcePoolObj>();
			if (poolCutOffSize < poolSize) {
				poolCutOffSize = poolSize;
			}
			if (poolMaximumSize < poolSize) {
				poolMaximumSize = poolSize;
			}
			for (int i=0; i<poolSize; i++) {
                GameObject createdObject = CreatePoolObject().gameObject;
                createdObject.SetActive(false);
			}	
		} else {
			Debug.LogError(name + " resource pool contains no prefab. Self destructing.");
			Destroy(gameObject);	
		}
	}
	
	void Start() {
		PoolStart ();
	}
	
}
