// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// The host's side of the engine: the world of objects, the messages in their order, and the frame step.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the engine's player loop does, called by the host: a fresh world, frames, taps and app events.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        /// <summary>Other stand-ins add clearing of their own state here; Reset calls it.</summary>
        internal static System.Action OnReset;
        private static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        private static List<System.Action> nextFrame = new List<System.Action>();
        private static int sequence;

        /// <summary>A fresh empty world: every object disabled and dropped; Time, Input and pending actions reset; PlayerPrefs reloaded.</summary>
        public static void Reset()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                SetLive(b, false);
            }
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            nextFrame.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Load();
            if (OnReset != null)
            {
                OnReset();
            }
        }

        /// <summary>
        /// One frame: actions queued by NextFrame, a tap's OnMouseDown, Start for new behaviours, physics,
        /// Update, coroutines, LateUpdate, then destruction.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            List<System.Action> actions = nextFrame;
            nextFrame = new List<System.Action>();
            foreach (System.Action action in actions)
            {
                Guard(action);
            }
            // The tap's OnMouseDown is sent here, before Start and physics. Unity handles OnMouse
            // events after the physics step, just before Update.
            if (Input.tapping)
            {
                Camera camera = Camera.main;
                if (camera != null)
                {
                    Collider2D hit = Physics2D.OverlapPoint((Vector2)camera.ScreenToWorldPoint(Input.mousePosition));
                    if (hit != null)
                    {
                        hit.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            RunStarts();
            // Physics runs once per Step with the frame's deltaTime, and no FixedUpdate message is
            // sent. Unity steps physics at a fixed timestep, zero or more times a frame, and calls
            // FixedUpdate before each step.
            Physics2D.Step(Time.deltaTime);
            RunStarts();
            Broadcast("Update");
            int count = coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine c = coroutines[i];
                if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy))
                {
                    c.done = true;
                }
                if (c.Ready)
                {
                    c.Advance();
                }
            }
            coroutines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            DestroyDue();
            Input.EndFrame();
        }

        /// <summary>During the next Step only: mouse button 0 down at this pixel, and OnMouseDown to the collider under it.</summary>
        public static void Tap(Vector2 screenPixel)
        {
            Input.Tap(screenPixel);
        }

        /// <summary>OnApplicationPause(paused) to every active MonoBehaviour.</summary>
        public static void ApplicationPause(bool paused)
        {
            SendToActive("OnApplicationPause", paused);
        }

        /// <summary>OnApplicationQuit to every active MonoBehaviour, then every object disabled.</summary>
        public static void Quit()
        {
            SendToActive("OnApplicationQuit");
            // Behaviours are only disabled and their coroutines stopped, so OnDestroy is never
            // sent on quit. Unity also destroys the scene's objects when the application quits,
            // which sends OnDestroy.
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                SetLive(b, false);
                b.StopAllCoroutines();
            }
        }

        /// <summary>Runs the action at the start of the next Step.</summary>
        public static void NextFrame(System.Action action)
        {
            nextFrame.Add(action);
        }

        /// <summary>The components of the type on active objects, enabled ones only for behaviours, in creation order.</summary>
        internal static List<T> LiveComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    T t = c as T;
                    if (t != null && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled))
                    {
                        found.Add(t);
                    }
                }
            }
            return found;
        }

        internal static int NextSeq()
        {
            return ++sequence;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        private static void Guard(System.Action action)
        {
            try
            {
                action();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                for (int i = 0; i < behaviours.Count; i++)
                {
                    MonoBehaviour b = behaviours[i];
                    if (b.live && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        again = true;
                        Send(b, "Start");
                    }
                }
            }
        }

        /// <summary>The message to every awoken behaviour on an active object, enabled or not.</summary>
        private static void SendToActive(string message, object arg = null)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Send(b, message, arg);
                }
            }
        }

        private static void Broadcast(string message)
        {
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.live && b.started && !b.destroyed)
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>The message method of that name, private or public, taking at most one argument.</summary>
        internal static MethodInfo FindMethod(System.Type type, string name)
        {
            (System.Type, string) key = (type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (System.Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls the message on the behaviour if it has it; an exception is logged, as the engine does.</summary>
        internal static bool Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null)
            {
                return false;
            }
            try
            {
                // The method's return value is dropped, so a Start or OnMouseDown written as an
                // IEnumerator only creates its enumerator and runs no code. Unity runs such a
                // message as a coroutine.
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>After go's activity or parent changed, or go was copied: Awake/OnEnable or OnDisable for its part of the hierarchy.</summary>
        internal static void ActivityChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now)
            {
                return;
            }
            List<Component> list = new List<Component>();
            Gather(go, list, false);
            list.Sort((a, b) => a.seq.CompareTo(b.seq));
            if (now)
            {
                Activate(list);
            }
            else
            {
                foreach (Component c in list)
                {
                    Deactivate(c);
                }
            }
        }

        private static void Gather(GameObject go, List<Component> list, bool all)
        {
            list.AddRange(go.components);
            foreach (Transform child in go.transform.children)
            {
                if (all || child.gameObject.activeSelf)
                {
                    Gather(child.gameObject, list, all);
                }
            }
        }

        /// <summary>Awake then OnEnable of each behaviour, in creation order, while its object stays active.</summary>
        internal static void Activate(List<Component> list)
        {
            foreach (Component c in list)
            {
                if (c.destroyed || !c.owner.activeInHierarchy)
                {
                    continue;
                }
                c.ActivityChanged(true);
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b == null)
                {
                    continue;
                }
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled && !b.destroyed && b.owner.activeInHierarchy)
                {
                    SetLive(b, true);
                }
            }
        }

        private static void Deactivate(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            c.ActivityChanged(false);
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b != null)
            {
                SetLive(b, false);
                b.StopAllCoroutines();
            }
        }

        internal static void SetLive(MonoBehaviour b, bool live)
        {
            if (b.live != live)
            {
                b.live = live;
                Send(b, live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.exactTime + delay));
        }

        private static void DestroyDue()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<KeyValuePair<Object, double>> due = pendingDestroys.FindAll(p => p.Value <= Time.exactTime + 1e-6);
                if (due.Count == 0)
                {
                    break;
                }
                pendingDestroys.RemoveAll(p => p.Value <= Time.exactTime + 1e-6);
                foreach (KeyValuePair<Object, double> p in due)
                {
                    DestroyNow(p.Key);
                }
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>OnDisable and OnDestroy, then the object (with its children) or component is gone.</summary>
        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            List<Component> list = new List<Component>();
            if ((object)go != null)
            {
                Gather(go, list, true);
                list.Sort((a, b) => a.seq.CompareTo(b.seq));
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            else if ((object)component != null)
            {
                list.Add(component);
            }
            foreach (Component c in list)
            {
                Deactivate(c);
            }
            foreach (Component c in list)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awoken && !b.destroyed)
                {
                    Send(b, "OnDestroy");
                }
            }
            foreach (Component c in list)
            {
                c.destroyed = true;
                c.owner.destroyed |= (object)go != null;
                if ((object)go == null)
                {
                    c.owner.components.Remove(c);
                }
            }
            if ((object)go != null)
            {
                go.transform.Detach();
            }
            obj.destroyed = true;
        }
    }
}
