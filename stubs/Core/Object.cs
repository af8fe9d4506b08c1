// Stand-in for the engine's base object: a name, destruction (destroyed objects compare equal to null), copying and finding.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FindObjectsSortMode
    {
        None,
        InstanceID
    }

    public enum FindObjectsInactive
    {
        Exclude,
        Include
    }

    public class Object
    {
        private static int s_nextId;

        internal string _name = "";
        internal bool _destroyed;
        internal readonly int _id = ++s_nextId;

        public string name
        {
            get
            {
                Component component = this as Component;
                return component != null && (object)component._gameObject != null ? component._gameObject._name : _name;
            }
            set
            {
                Component component = this as Component;
                if (component != null && (object)component._gameObject != null)
                {
                    component._gameObject._name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a._destroyed;
            bool bNull = (object)b == null || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o._destroyed;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && _destroyed);
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public int GetInstanceID()
        {
            return _id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Cloner.Clone(original, parent, true, position, rotation);
        }

        // Deferred to the end of the frame inside Engine.Step, immediate outside it.
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?._gameObject;
            if (go != null)
            {
                go.transform.root.gameObject._keepOnLoad = true;
            }
        }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object
        {
            return Engine.FindObjects<T>(false).ToArray();
        }

        public static T[] FindObjectsByType<T>(FindObjectsInactive inactive, FindObjectsSortMode sortMode) where T : Object
        {
            return Engine.FindObjects<T>(inactive == FindObjectsInactive.Include).ToArray();
        }

        public static T FindFirstObjectByType<T>() where T : Object
        {
            List<T> found = Engine.FindObjects<T>(false);
            return found.Count > 0 ? found[0] : null;
        }
    }
}
