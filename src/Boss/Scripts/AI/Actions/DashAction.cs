/*
 * Dashes the agent to a random point inside the area of a polygon collider. On the first tick
 * after a reset it picks that point by area-weighted sampling over a fan of triangles. It then
 * moves toward the point at a fixed speed on each tick and succeeds within the stop distance.
 * Reset makes the next run choose a new point.
 */
using System.Collections.Generic;
using AI.Scripts.BehaviorTree;
using AI.Scripts.BehaviorTree.Common;
using UnityEngine;

namespace Boss.Scripts.AI.Actions
{
    public class DashAction : IAction
    {
        private readonly Transform _agent;
        private readonly PolygonCollider2D _area;
        private readonly float _speed;
        private readonly float _stopDistance;

        private Vector3 _targetPosition;
        private bool _started;

        public DashAction(Transform agent, PolygonCollider2D area, float speed, float stopDistance = 0.1f)
        {
            _agent = agent;
            _area = area;
            _speed = speed;
            _stopDistance = stopDistance;
        }

        public NodeStatus Tick()
        {
            if (!_started)
            {
                _targetPosition = GetRandomPointInPolygon(_area.points);
                _started = true;
            }

            float distance = Vector3.Distance(_agent.position, _targetPosition);
            if (distance <= _stopDistance)
                return NodeStatus.Success;

            _agent.position = Vector3.MoveTowards(
                _agent.position,
                _targetPosition,
                _speed * Time.deltaTime
            );

            return NodeStatus.Running;
        }

        public void Reset()
        {
            _started = false;
        }

        public Vector2 GetRandomPointInPolygon(Vector2[] polygon)
        {
            // Needs at least three points; with fewer, the list is empty and triangles[0] throws.
            var triangles = Triangulate(polygon);

            float totalArea = 0f;
            foreach (var t in triangles)
                totalArea += t.Area();

            // Weights triangles by area: with areas 1 and 3 and a roll of 2.5, a cumulative 1 is
            // too low and 4 is reached, so the second triangle is chosen.
            float rand = Random.Range(0f, totalArea);

            float cumulative = 0f;
            Triangle chosen = triangles[0];

            foreach (var t in triangles)
            {
                cumulative += t.Area();
                if (rand <= cumulative)
                {
                    chosen = t;
                    break;
                }
            }
            
            // The collider's points are in its local space, so TransformPoint maps the result into
            // world space.
            return _area.transform.TransformPoint(RandomPointInTriangle(chosen));
        }

        private Vector2 RandomPointInTriangle(Triangle t)
        {
            float r1 = Random.value;
            float r2 = Random.value;

            // Folds points from the far half of the parallelogram back into the triangle, which
            // keeps them uniform; 0.7 and 0.6 become 0.3 and 0.4.
            if (r1 + r2 > 1f)
            {
                r1 = 1f - r1;
                r2 = 1f - r2;
            }

            return t.a + r1 * (t.b - t.a) + r2 * (t.c - t.a);
        }

        private List<Triangle> Triangulate(Vector2[] polygon)
        {
            var triangles = new List<Triangle>();
            // Fans out from vertex 0, which splits a convex polygon exactly; n points give n-2
            // triangles.
            for (int i = 1; i < polygon.Length - 1; i++)
            {
                triangles.Add(new Triangle(polygon[0], polygon[i], polygon[i + 1]));
            }

            return triangles;
        }

        private struct Triangle
        {
            public Vector2 a, b, c;

            public Triangle(Vector2 a, Vector2 b, Vector2 c)
            {
                this.a = a;
                this.b = b;
                this.c = c;
            }

            public float Area()
            {
                // Shoelace formula: a(0,0), b(2,0) and c(0,2) give 0 + 4 + 0 = 4, which is halved
                // to 2.
                return Mathf.Abs(
                    (a.x * (b.y - c.y) + b.x * (c.y - a.y) + c.x * (a.y - b.y)) / 2f
                );
            }
        }
    }
}
