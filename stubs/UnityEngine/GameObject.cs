// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// Game objects: components, activity, tags and the finders.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        [System.NonSerialized]
        internal readonly List<Component> components = new List<Component>();
        [System.NonSerialized]
        private Transform transformComponent;
        private bool active = true;
        private string tagName = "Untagged";
        private int layerIndex;

        public GameObject(string name) : this(name, new System.Type[0])
        {
        }

        /// <summary>A new active object at the root; typeof(RectTransform) among the types makes its transform a RectTransform.</summary>
        public GameObject(string name, params System.Type[] components)
        {
            this.name = name;
            bool rect = System.Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t));
            Attach(rect ? new RectTransform() : new Transform());
            Engine.Register(this);
            foreach (System.Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        /// <summary>An object without components, for copies.</summary>
        internal GameObject(GameObject original)
        {
            name = original.name;
            active = original.active;
            tagName = original.tagName;
            layerIndex = original.layerIndex;
            Engine.Register(this);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                {
                    return false;
                }
                Transform parent = transformComponent.parent;
                return (object)parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public string tag
        {
            get { return tagName; }
            // Any string is stored as the tag here. Unity instead throws when the tag is not
            // defined in the project.
            set { tagName = value; }
        }

        public int layer
        {
            get { return layerIndex; }
            // Any int is stored as the layer here. Unity accepts only layers 0 to 31 and reports
            // an error for anything else.
            set { layerIndex = value; }
        }

        /// <summary>Awake/OnEnable or OnDisable run for the objects whose activity in the hierarchy changes.</summary>
        public void SetActive(bool value)
        {
            if (active == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivityChanged(this, was);
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            component.seq = Engine.NextSeq();
            Transform t = component as Transform;
            if (t != null)
            {
                components.Insert(0, t);
                transformComponent = t;
            }
            else
            {
                components.Add(component);
            }
            MonoBehaviour b = component as MonoBehaviour;
            if (b != null)
            {
                Engine.behaviours.Add(b);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component; on an active object its Awake and OnEnable run at once.</summary>
        public Component AddComponent(System.Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(transformComponent))
                {
                    RectTransform rect = new RectTransform();
                    Transform old = transformComponent;
                    components.Remove(old);
                    Attach(rect);
                    rect.TakeOver(old);
                    old.destroyed = true;
                }
                return transformComponent;
            }
            Component component = (Component)System.Activator.CreateInstance(type, true);
            Attach(component);
            if (activeInHierarchy)
            {
                Engine.Activate(new List<Component> { component });
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(System.Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, false, false);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>This object's and its descendants' components of the type, depth first; inactive objects only with includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, found, true, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool children, bool includeInactive)
        {
            if (children && !includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T && !c.destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            if (children)
            {
                foreach (Transform child in go.transform.children)
                {
                    Collect(child.gameObject, found, true, includeInactive);
                }
            }
        }

        /// <summary>Calls the method of that name, private or public, on every MonoBehaviour of this active object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed)
                {
                    received |= Engine.Send(b, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Each object's own name is compared whole here. Unity also treats a name containing
            // '/' as a path through the hierarchy, which this stub does not.
            foreach (GameObject go in Engine.objects)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>The active objects with the tag.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.tagName == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
