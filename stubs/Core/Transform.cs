// Stand-in for the engine's Transform: local position, rotation and scale in a parent/children hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = value;
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        public Vector3 position
        {
            get => (object)_parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => (object)_parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        // Scales multiplied up the hierarchy (rotation ignored).
        public Vector3 lossyScale => (object)_parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        public Transform parent => _parent;

        public Transform root => (object)_parent == null ? this : _parent.root;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return (object)_parent == null ? p : _parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = (object)_parent == null ? point : _parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(Divide(p.x, _localScale.x), Divide(p.y, _localScale.y), Divide(p.z, _localScale.z));
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        /// <summary>
        /// worldPositionStays is ignored, so the local position, rotation and scale are always kept
        /// and the world pose follows the new parent. Unity does this only when the argument is
        /// false.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == _parent)
            {
                return;
            }
            bool before = _gameObject.activeInHierarchy;
            if ((object)_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = parent;
            if ((object)parent != null)
            {
                parent._children.Add(this);
            }
            Engine.HierarchyChanged(_gameObject, before);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(_children).GetEnumerator();
        }
    }
}
