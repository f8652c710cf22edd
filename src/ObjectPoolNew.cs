/*
 * Keeps inactive copies of each prefab, matched by name, so they can be reused instead of created
 * anew. Awake fills the pool, GetObjectForType takes a copy out and activates it, and PoolObject
 * deactivates a copy and puts it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolNew : MonoBehaviour
{
	public static ObjectPoolNew instance;
	public GameObject[] objectPrefabs;
	public List<GameObject>[] pooledObjects;
	public int[] amountToBuffer;
	public int defaultBufferAmount = 3;
	protected GameObject containerObject;

	void Awake ()
	{
		instance = this;
		containerObject = new GameObject ("ObjectPool");

		pooledObjects = new List<GameObject>[objectPrefabs.Length];
		int i = 0;
		foreach (GameObject objPrefab in objectPrefabs) {
			pooledObjects [i] = new List<GameObject> ();

			int bufferAmount;

			// amountToBuffer may be shorter than objectPrefabs. With four prefabs and {5, 2},
			// prefabs 0 and 1 get 5 and 2 copies, and prefabs 2 and 3 get the default 3 each.
			if (i < amountToBuffer.Length)
				bufferAmount = amountToBuffer [i];
			else
				bufferAmount = defaultBufferAmount;

			for (int n = 0; n < bufferAmount; n++) {
				GameObject newObj = Instantiate (objPrefab);
                // Copies take the exact prefab name so that PoolObject's name match finds their
                // list.
                newObj.name = objPrefab.name;
				PoolObject (newObj);
			}

			i++;
		}
	}

	public GameObject GetObjectForType (string objectType, bool onlyPooled, Vector3 position)
	{
		for (int i = 0; i < objectPrefabs.Length; i++) {
			GameObject prefab = objectPrefabs [i];
			if (prefab.name == objectType) {
				if (pooledObjects [i].Count > 0) {
					// Copies leave from the front and PoolObject adds them at the back, so the
					// copy idle longest is reused first.
					GameObject pooledObject = pooledObjects [i] [0];

					pooledObjects [i].RemoveAt (0);
					pooledObject.transform.parent = null;
					pooledObject.transform.position = position;

					pooledObject.SetActive (true);

					return pooledObject;
				} else if (!onlyPooled) {
					Debug.Log ("Not Pooled.......");
					return Instantiate (objectPrefabs [i], position, objectPrefabs [i].transform.rotation);
				}

				break;
			}
		}

		// Null when no prefab has this name, or when that pool is empty and onlyPooled is true.
		return null;
	}

	public void PoolObject (GameObject obj)
	{
		for (int i = 0; i < objectPrefabs.Length; i++) {
			// An object whose name matches no prefab is left untouched.
			if (objectPrefabs [i].name == obj.name) {
				obj.SetActive (false);
				obj.transform.parent = containerObject.transform;
				pooledObjects [i].Add (obj);

				return;
			}
		}
	}
}
