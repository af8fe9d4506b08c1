// Stand-in for the engine's GameObject: a named, tagged, activatable holder of components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _keepOnLoad;
        private string _tag = "Untagged";
        private readonly Transform _transform;

        public GameObject(string name)
        {
            _name = name;
            Engine.Register(this);
            _transform = (Transform)Engine.AddComponent(this, typeof(Transform));
        }

        public Transform transform => _transform;

        public string tag
        {
            get => _tag;
            // Any string is stored here, unlike Unity, which throws when the tag is not defined in
            // the tag manager.
            set => _tag = value;
        }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || _destroyed)
                {
                    return false;
                }
                Transform parent = _transform._parent;
                return (object)parent == null || parent._gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string tag)
        {
            return _tag == tag;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            _activeSelf = value;
            Engine.HierarchyChanged(this, before);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, true, false);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found, true, false);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool children, bool includeInactive)
        {
            if (children && !includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go._components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            if (children)
            {
                foreach (Transform child in go._transform._children)
                {
                    Collect(child._gameObject, found, true, includeInactive);
                }
            }
        }

        // Calls the method of that name (any visibility) on every Behaviour here; no receiver is fine.
        public void SendMessage(string methodName)
        {
            // Unity's one-argument SendMessage requires a receiver and logs an error when no
            // method answers.
            Engine.SendMessage(this, methodName, null, false);
        }

        // The first active GameObject with that tag.
        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            foreach (GameObject go in Engine.s_objects)
            {
                if (go._tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
