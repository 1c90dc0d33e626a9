// Stand-in for EZ Object Pools (EZObjectPools): a working object pool. A pool object holds inactive copies
// of a template and hands them out activated where asked.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        private static readonly Dictionary<string, EZObjectPool> sharedPools = new Dictionary<string, EZObjectPool>();

        public string PoolName;
        private GameObject template;
        private int poolSize;
        private bool autoResize;
        [System.NonSerialized]
        private readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// A new object named name holding the pool; its copies are made now with instantiateImmediate, else as needed.
        /// A shared pool of the same name that still exists is handed back instead.
        /// </summary>
        public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared)
        {
            EZObjectPool pool;
            if (shared && sharedPools.TryGetValue(name, out pool) && pool != null)
            {
                return pool;
            }
            pool = new GameObject(name).AddComponent<EZObjectPool>();
            pool.template = template;
            pool.PoolName = name;
            pool.poolSize = size;
            pool.autoResize = autoResize;
            if (shared)
            {
                sharedPools[name] = pool;
            }
            while (instantiateImmediate && pool.objects.Count < size)
            {
                pool.AddObject();
            }
            return pool;
        }

        /// <summary>An inactive copy, placed and activated; false when all are out and the pool may not grow.</summary>
        public bool TryGetNextObject(Vector3 position, Quaternion rotation, out GameObject obj)
        {
            obj = objects.Find(o => o != null && !o.activeSelf);
            if (obj == null && (autoResize || objects.Count < poolSize))
            {
                obj = AddObject();
            }
            if (obj == null)
            {
                return false;
            }
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.SetActive(true);
            return true;
        }

        /// <summary>A copy made inactive, so it wakes only when handed out.</summary>
        private GameObject AddObject()
        {
            bool templateActive = template.activeSelf;
            template.SetActive(false);
            GameObject copy = Instantiate(template);
            template.SetActive(templateActive);
            copy.transform.SetParent(transform);
            foreach (PooledObject pooled in copy.GetComponents<PooledObject>())
            {
                pooled.ParentPool = this;
            }
            objects.Add(copy);
            return copy;
        }
    }

    /// <summary>A component of a pooled copy that knows its pool.</summary>
    public class PooledObject : MonoBehaviour
    {
        public EZObjectPool ParentPool;
    }
}
