// Stand-in for the engine's 2D physics: bodies move by their velocity, and colliders compared by world bounds
// report triggers beginning and ending to overlap (OnTriggerEnter2D / OnTriggerExit2D).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [SerializeField] private Vector2 m_LinearVelocity;

        public Vector2 linearVelocity
        {
            get => m_LinearVelocity;
            set => m_LinearVelocity = value;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;

        public bool isTrigger
        {
            get => m_IsTrigger;
            set => m_IsTrigger = value;
        }

        // The Rigidbody2D on this GameObject or the nearest parent.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t._parent)
                {
                    Rigidbody2D body = t._gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        // World axis-aligned bounds: min x, min y, max x, max y.
        internal abstract (float, float, float, float) WorldBounds();

        internal (float, float, float, float) BoundsOf(Vector2[] points)
        {
            float minX = float.MaxValue;
            float minY = float.MaxValue;
            float maxX = float.MinValue;
            float maxY = float.MinValue;
            foreach (Vector2 point in points)
            {
                Vector3 p = transform.TransformPoint(point);
                minX = Math.Min(minX, p.x);
                minY = Math.Min(minY, p.y);
                maxX = Math.Max(maxX, p.x);
                maxY = Math.Max(maxY, p.y);
            }
            return (minX, minY, maxX, maxY);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius
        {
            get => m_Radius;
            set => m_Radius = value;
        }

        internal override (float, float, float, float) WorldBounds()
        {
            Vector3 centre = transform.position;
            Vector3 scale = transform.lossyScale;
            float r = m_Radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            return (centre.x - r, centre.y - r, centre.x + r, centre.y + r);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size
        {
            get => m_Size;
            set => m_Size = value;
        }

        internal override (float, float, float, float) WorldBounds()
        {
            float x = m_Size.x / 2f;
            float y = m_Size.y / 2f;
            return BoundsOf(new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) });
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        // A unit square until set.
        [SerializeField] private Vector2[] m_Points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        public Vector2[] points
        {
            get => (Vector2[])m_Points.Clone();
            set => m_Points = (Vector2[])value.Clone();
        }

        internal override (float, float, float, float) WorldBounds()
        {
            return BoundsOf(m_Points);
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        [SerializeField] private Vector2[] m_Points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        public Vector2[] points
        {
            get => (Vector2[])m_Points.Clone();
            set => m_Points = (Vector2[])value.Clone();
        }

        internal override (float, float, float, float) WorldBounds()
        {
            return BoundsOf(m_Points);
        }
    }

    internal static class PhysicsWorld2D
    {
        private static List<(Collider2D, Collider2D)> s_overlaps = new List<(Collider2D, Collider2D)>();

        internal static void Clear()
        {
            s_overlaps.Clear();
        }

        // One fixed step: move the bodies, then report triggers that began (enter) or ended (exit) to overlap.
        internal static void Simulate(float dt)
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (Component c in Engine.s_components.ToArray())
            {
                if (c is Rigidbody2D body && !body._destroyed && body._gameObject.activeInHierarchy)
                {
                    // Bodies move only by their own linearVelocity here, with no gravity, drag or
                    // collision response, unlike dynamic bodies in Unity.
                    body.transform.position += (Vector3)(body.linearVelocity * dt);
                }
                else if (c is Collider2D collider && collider.enabled && !collider._destroyed && collider._gameObject.activeInHierarchy)
                {
                    colliders.Add(collider);
                }
            }

            int n = colliders.Count;
            (float, float, float, float)[] bounds = new (float, float, float, float)[n];
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            for (int i = 0; i < n; i++)
            {
                bounds[i] = colliders[i].WorldBounds();
                bodies[i] = colliders[i].attachedRigidbody;
            }
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    // Overlap is judged by world axis-aligned bounds. A circle's corners, a
                    // rotated box or a slanted edge's span can therefore report a trigger where
                    // Unity, which tests the shapes themselves, would not.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger)
                        && (bodies[i] != null || bodies[j] != null)
                        && (object)bodies[i] != bodies[j]
                        && bounds[i].Item1 <= bounds[j].Item3 && bounds[j].Item1 <= bounds[i].Item3
                        && bounds[i].Item2 <= bounds[j].Item4 && bounds[j].Item2 <= bounds[i].Item4)
                    {
                        now.Add(colliders[i]._id < colliders[j]._id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]));
                    }
                }
            }

            HashSet<(Collider2D, Collider2D)> current = new HashSet<(Collider2D, Collider2D)>(now);
            HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(s_overlaps);
            List<(Collider2D, Collider2D)> previous = s_overlaps;
            s_overlaps = now;
            foreach ((Collider2D a, Collider2D b) in previous)
            {
                if (!current.Contains((a, b)))
                {
                    Send(a, b, "OnTriggerExit2D");
                    Send(b, a, "OnTriggerExit2D");
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (!before.Contains((a, b)))
                {
                    Send(a, b, "OnTriggerEnter2D");
                    Send(b, a, "OnTriggerEnter2D");
                }
            }
        }

        // To every Behaviour (enabled or not) of an existing GameObject: an enter only while it is active,
        // an exit also when the object has just been deactivated (its overlaps end with it).
        private static void Send(Collider2D to, Collider2D other, string message)
        {
            GameObject go = to._gameObject;
            if (!go._destroyed && (go.activeInHierarchy || message == "OnTriggerExit2D"))
            {
                Engine.SendMessage(go, message, other, true);
            }
        }
    }
}
