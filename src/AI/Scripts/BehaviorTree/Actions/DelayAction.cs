/*
 * Waits a fixed time in seconds by adding Time.deltaTime to a running total on each tick, and
 * returns Running until that total reaches the delay, then Success.
 */
using AI.Scripts.BehaviorTree.Common;
using UnityEngine;

namespace AI.Scripts.BehaviorTree.Actions
{
    public class DelayAction : IAction
    {
        private readonly float _delay;
        private float _elapsed;
        private bool _started;

        public DelayAction(float delay)
        {
            _delay = delay;
        }

        public NodeStatus Tick()
        {
            if (!_started)
            {
                _elapsed = 0f;
                _started = true;
            }

            _elapsed += Time.deltaTime;

            // Without Reset the total stays at or past the delay, so later ticks succeed at once,
            // and a delay of 0 or less succeeds on the first tick.
            if (_elapsed >= _delay)
                return NodeStatus.Success;

            return NodeStatus.Running;
        }

        public void Reset()
        {
            _started = false;
            _elapsed = 0f;
        }
    }
}
