// Stand-in for the engine's serialization: Instantiate's copy of a hierarchy, the empty defaults of serialized
// fields, and Inspector.Set, which sets a field the way a scene file does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Inspector
    {
        // Sets a field by name (any visibility, searching base types).
        public static void Set(object target, string field, object value)
        {
            FieldInfo info = Find(target.GetType(), field);
            if (info == null)
            {
                throw new ArgumentException(target.GetType().Name + " has no field '" + field + "'");
            }
            info.SetValue(target, value);
        }

        private static FieldInfo Find(Type type, string field)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo info = t.GetField(field, flags);
                if (info != null)
                {
                    return info;
                }
            }
            return null;
        }
    }

    internal static class Cloner
    {
        // Copies the whole hierarchy; references into it point at the copies. Awake/OnEnable run after the copy.
        internal static GameObject Clone(GameObject source, Transform parent, bool setWorld, Vector3 position, Quaternion rotation)
        {
            if (!source)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.Suspend();
            GameObject root = null;
            try
            {
                List<(Component from, Component to)> pairs = new List<(Component from, Component to)>();
                root = CreateTree(source, map, pairs);
                foreach ((Component from, Component to) in pairs)
                {
                    CopyFields(from, to, map);
                    if (from is Behaviour b)
                    {
                        ((Behaviour)to)._enabled = b._enabled;
                    }
                }
                root._name = source._name + "(Clone)";
                if ((object)parent != null)
                {
                    root.transform._parent = parent;
                    parent._children.Add(root.transform);
                }
                if (setWorld)
                {
                    root.transform.position = position;
                    root.transform.rotation = rotation;
                }
            }
            finally
            {
                Engine.Resume(root ?? source);
            }
            return root;
        }

        private static GameObject CreateTree(GameObject source, Dictionary<object, object> map, List<(Component from, Component to)> pairs)
        {
            GameObject copy = new GameObject(source._name);
            copy._activeSelf = source._activeSelf;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source._components)
            {
                if (!(c is Transform))
                {
                    Component to = Engine.CreateComponent(copy, c.GetType());
                    map[c] = to;
                    pairs.Add((c, to));
                }
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject childCopy = CreateTree(child._gameObject, map, pairs);
                childCopy.transform._parent = copy.transform;
                copy.transform._children.Add(childCopy.transform);
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; IsBelowCoreBases(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    {
                        yield return f;
                    }
                }
            }
        }

        // The scripts' types and the stand-in's own (colliders, renderers, ...), not the core bases.
        private static bool IsBelowCoreBases(Type t)
        {
            return t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Transform) && t != typeof(object);
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CloneValue(f.GetValue(from), map));
            }
        }

        private static object CloneValue(object value, Dictionary<object, object> map)
        {
            // A struct is copied as a plain value with no deep copy, so a List or array inside a
            // [Serializable] struct ends up shared with the original, whereas Unity's Instantiate
            // gives the clone its own.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            if (value is UnityEventBase unityEvent)
            {
                return unityEvent.Clone();
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CloneValue(item, map));
                }
                return copy;
            }
            if (IsSerializableClass(type))
            {
                object copy = New(type);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            // A value of a type Unity does not serialize, such as a Dictionary or a class without
            // [Serializable], is shared by reference with the original here, whereas in Unity the
            // clone keeps whatever its own field initializer made.
            return value;
        }

        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && type.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(type)
                && (type.Namespace == null || !type.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        // Serialized fields left null that hold an array, a List<>, a UnityEvent or a [Serializable] class get an empty one.
        internal static void ApplyDefaults(object target)
        {
            ApplyDefaults(target, 0);
        }

        private static void ApplyDefaults(object target, int depth)
        {
            if (depth > 7)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null)
                {
                    continue;
                }
                Type type = f.FieldType;
                if (type.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(target, Activator.CreateInstance(type));
                }
                else if ((typeof(UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract) || IsSerializableClass(type))
                {
                    object value = New(type);
                    f.SetValue(target, value);
                    if (!(value is UnityEventBase))
                    {
                        ApplyDefaults(value, depth + 1);
                    }
                }
            }
        }
    }
}
