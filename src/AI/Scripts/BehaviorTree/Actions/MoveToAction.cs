/*
 * Moves the agent straight toward a live target transform on each tick and succeeds once within
 * the stop distance. The speed comes from a delegate read on every tick, so changes made at
 * runtime apply at once.
 */
using System;
using AI.Scripts.BehaviorTree.Common;
using UnityEngine;

namespace AI.Scripts.BehaviorTree.Actions
{
    public class MoveToAction : IAction
    {
        private readonly Transform _agent;
        private readonly Transform _target;
        private readonly Func<float> _speedGetter;
        private readonly float _stopDistance;
        private bool _started;

        public MoveToAction(Transform agent, Transform target, Func<float> speedGetter, float stopDistance = 0.1f)
        {
            _agent = agent;
            _target = target;
            _speedGetter = speedGetter;
            _stopDistance = stopDistance;
        }

        public NodeStatus Tick()
        {
            if (!_started)
            {
                _started = true;
            }

            float distance = Vector3.Distance(_agent.position, _target.position);
            // Checked before moving, so the tick that brings the agent into range still returns
            // Running and the next tick returns Success.
            if (distance <= _stopDistance)
                return NodeStatus.Success;

            // MoveTowards caps the step at the remaining distance, so the agent never overshoots;
            // for example, speed 0.5 with deltaTime 0.02 moves 0.01 units.
            _agent.position = Vector3.MoveTowards(
                _agent.position,
                _target.position,
                _speedGetter() * Time.deltaTime
            );

            return NodeStatus.Running;
        }

        public void Reset()
        {
            _started = false;
        }
    }
}
