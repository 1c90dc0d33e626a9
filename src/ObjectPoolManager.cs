using UnityEngine;
using EZObjectPools;

public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
	public GameObject[] objects;
	public int[] poolSize;

	private EZObjectPool[] objectPools;

    private GameObject objectPoolsParent;

	protected ObjectPoolManager()
	{
		// guarantee this will always be a singleton only - can't use the constructor!
	}

	void Awake()
	{
        objectPoolsParent = GameObject.Find("Object Pools");

		objectPools = new EZObjectPool[objects.Length];

		for(int i = 0; i < objects.Length; i++)
		{
			// Pools are matched by index, so poolSize must have at least as many entries as
			// objects.
			objectPools[i] = EZObjectPool.CreateObjectPool (objects[i], objects[i].name, poolSize[i], false, true, true);
			objectPools[i].transform.localPosition = new Vector3(0,0,0);
		}
	}

	// find the correct object pool, then get next available object
	public bool TryGetNextObject(string objectName, Vector3 pos, Quaternion rot, out GameObject obj)
	{
		// A name with no matching pool gives false and a null object, not an error.
		foreach (EZObjectPool objectPool in objectPools)
		{
			if (objectPool.PoolName == objectName)
			{
				return objectPool.TryGetNextObject(pos, rot, out obj);
			}
		}
		
		obj = null;
		return false;
	}

	public void ReturnToPool(GameObject gameObject)
	{
        // disable the object - and return it to the right pool
		gameObject.SetActive (false);

        // return the object to the correct pool
        string objName = gameObject.name;
        objName = objName.Replace("(Clone)", string.Empty);
        // The parent is looked up by the object's name with "(Clone)" stripped, so it only finds a
        // pool whose child object carries the prefab's name.
        gameObject.transform.parent = objectPoolsParent.transform.FindChild(objName);
	}
}
