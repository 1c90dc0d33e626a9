// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// Instantiate's copy: the object with its children and components, fields copied as the engine serializes them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a hierarchy. Fields of the game's components: public and [SerializeField] ones of serializable kinds
    /// (the rest keep the fresh instance's values). Fields declared in this stand-in assembly: all but [NonSerialized]
    /// and readonly ones. References to objects inside the copied hierarchy point at the copies.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Assembly stubs = typeof(Object).Assembly;
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original))
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (source == null)
            {
                Object plain = (Object)New(original.GetType());
                CopyFields(original, plain, map, 0);
                plain.name = original.name + "(Clone)";
                return plain;
            }
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map, 0);
                }
            }
            copy.name = source.name + "(Clone)";
            Transform t = copy.transform;
            t.localPosition = placed ? position : source.transform.position;
            t.localRotation = placed ? rotation : source.transform.rotation;
            Engine.ActivityChanged(copy, false);
            return component != null ? (Object)map[component] : copy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (!c.destroyed)
                {
                    Component n = (Component)New(c.GetType());
                    copy.Attach(n);
                    map[c] = n;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.AttachCopy(copy.transform);
            }
            return copy;
        }

        private static object New(System.Type type)
        {
            if (type.IsValueType || type.GetConstructor(Fields, null, System.Type.EmptyTypes, null) != null)
            {
                return System.Activator.CreateInstance(type, true);
            }
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            for (System.Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool own = t.Assembly == stubs;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(System.NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!own && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType)))
                    {
                        continue;
                    }
                    f.SetValue(target, Copy(f.GetValue(source), map, depth, own));
                }
            }
        }

        /// <summary>Whether the engine would keep a field of this type in a game's component.</summary>
        private static bool Serialized(System.Type type)
        {
            // Any struct counts as kept here, while Unity serializes a custom struct only when it
            // is marked [Serializable], so this stub copies struct fields that Unity's Instantiate
            // would leave at their defaults.
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && Serialized(type.GetElementType());
            }
            // Nesting is not checked here, so a List of Lists or an array of arrays is copied,
            // while Unity's serializer keeps no nested collections and such a field would come out
            // empty.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serialized(type.GetGenericArguments()[0]);
            }
            return DeepCopied(type);
        }

        private static bool DeepCopied(System.Type type)
        {
            return type.IsClass && !type.IsAbstract && !typeof(System.Delegate).IsAssignableFrom(type)
                && (type.Assembly == stubs || (type.IsDefined(typeof(System.SerializableAttribute), false) && !InSystem(type)));
        }

        private static bool InSystem(System.Type type)
        {
            return type.Namespace != null && (type.Namespace == "System" || type.Namespace.StartsWith("System."));
        }

        private static object Copy(object value, Dictionary<object, object> map, int depth, bool own)
        {
            object mapped;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                // A null field stays null in the copy, while Unity's serializer fills a null field
                // of a serializable class with a new instance on Instantiate.
                return value;
            }
            if (value is Object)
            {
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            System.Type type = value.GetType();
            if (value is System.Array)
            {
                System.Array source = (System.Array)value;
                System.Array array = System.Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    array.SetValue(Copy(source.GetValue(i), map, depth, own), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)System.Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(Copy(item, map, depth, own));
                }
                return list;
            }
            if (DeepCopied(type) && depth < 8)
            {
                object copy = New(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
