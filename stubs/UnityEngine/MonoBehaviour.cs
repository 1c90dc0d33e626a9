// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// Script components and their coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [System.NonSerialized]
        internal bool awoken;
        [System.NonSerialized]
        internal bool started;
        [System.NonSerialized]
        internal bool live;

        internal override void EnabledChanged()
        {
            if (awoken && owner.activeInHierarchy && !destroyed)
            {
                Engine.SetLive(this, enabled);
            }
        }

        /// <summary>Runs the routine to its first yield now, then on each frame as its yields allow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Start(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Starts the coroutine method of that name, giving it value if it takes an argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
            return Start((IEnumerator)method.Invoke(this, args), methodName);
        }

        private Coroutine Start(IEnumerator routine, string methodName)
        {
            if (!owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        /// <summary>Stops the coroutines started by this method name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if ((object)c.owner == this && c.methodName == methodName)
                {
                    c.done = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if ((object)c.owner == this)
                {
                    c.done = true;
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Holds a coroutine for that many seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A running coroutine; yielding it makes another coroutine wait for its end.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        private int frame;
        private double resumeAt;
        private Coroutine inner;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal bool Ready
        {
            get
            {
                if (done || Time.frameCount <= frame)
                {
                    return false;
                }
                return inner != null ? inner.done : Time.exactTime >= resumeAt - 1e-6;
            }
        }

        internal void Advance()
        {
            frame = Time.frameCount;
            inner = null;
            resumeAt = 0;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            object current = routine.Current;
            if (current is WaitForSeconds)
            {
                resumeAt = Time.exactTime + ((WaitForSeconds)current).seconds;
            }
            else if (current is Coroutine)
            {
                inner = (Coroutine)current;
            }
            else if (current is IEnumerator && !owner.destroyed)
            {
                inner = owner.StartCoroutine((IEnumerator)current);
            }
        }
    }
}
