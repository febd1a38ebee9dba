using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes inactive copies of its prefabs at Start and hands them out by the prefab's name.
/// </summary>
public class ObjectPool : MonoBehaviour {

	public static ObjectPool instance;

	public GameObject[] objectPrefabs;
	public int[] amountToBuffer;

	List<GameObject>[] pooledObjects;

	void Awake () {
		instance = this;
	}

	void Start () {
		pooledObjects = new List<GameObject>[objectPrefabs.Length];
		for (int i = 0; i < objectPrefabs.Length; i++) {
			pooledObjects[i] = new List<GameObject> ();
			for (int n = 0; n < amountToBuffer[i]; n++) {
				GameObject newObject = (GameObject)Instantiate (objectPrefabs[i]);
				newObject.name = objectPrefabs[i].name;
				newObject.SetActive (false);
				pooledObjects[i].Add (newObject);
			}
		}
	}

	/// <summary>
	/// Returns a pooled object of that type, activated. When none is left it makes a new one,
	/// unless onlyPooled, and then returns null.
	/// </summary>
	public GameObject GetObjectForType (string objectType, bool onlyPooled) {
		for (int i = 0; i < objectPrefabs.Length; i++) {
			if (objectPrefabs[i].name == objectType) {
				if (pooledObjects[i].Count > 0) {
					GameObject pooledObject = pooledObjects[i][0];
					pooledObjects[i].RemoveAt (0);
					pooledObject.SetActive (true);
					return pooledObject;
				}
				if (!onlyPooled) {
					return (GameObject)Instantiate (objectPrefabs[i]);
				}
				break;
			}
		}
		return null;
	}
}
