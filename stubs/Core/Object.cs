// Stand-in for the engine's base object: a name, destruction (destroyed objects compare equal to null), copying and finding.
using System;

namespace UnityEngine
{
    public enum FindObjectsSortMode
    {
        None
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

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, null, true, position, rotation);
        }

        // Deferred to the end of the frame inside Engine.Step, immediate outside it.
        public static void Destroy(Object obj)
        {
            // Unity always delays destruction until after the current Update loop and has no
            // immediate case.
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.transform.root.gameObject._keepOnLoad = true;
        }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object
        {
            return Engine.FindObjects<T>(false).ToArray();
        }

        public static T[] FindObjectsByType<T>(FindObjectsInactive inactive, FindObjectsSortMode sortMode) where T : Object
        {
            return Engine.FindObjects<T>(inactive == FindObjectsInactive.Include).ToArray();
        }
    }
}
