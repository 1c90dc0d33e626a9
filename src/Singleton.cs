using UnityEngine;

/// <summary>
/// Gives a manager one instance: the scene's component of T, found even while its object is
/// inactive, else a new object holding one. A destroyed instance is looked up again.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // The engine's null: a destroyed instance compares equal to null.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T), true) as T;

                if (instance == null)
                {
                    GameObject singleton = new GameObject("(singleton) " + typeof(T).Name);
                    instance = singleton.AddComponent<T>();
                }
            }

            return instance;
        }
    }
}
