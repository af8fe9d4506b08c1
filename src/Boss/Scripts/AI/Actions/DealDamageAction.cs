/*
 * Reads the damage from a delegate at tick time, so later changes apply, then passes it to
 * HealthService.Instance.TakeDamage and succeeds at once.
 */
using System;
using AI.Scripts.BehaviorTree;
using AI.Scripts.BehaviorTree.Common;

namespace Boss.Scripts.AI.Actions
{
    public class DealDamageAction : IAction
    {
        private readonly Func<float> _damageGetter;

        public DealDamageAction(Func<float> damageGetter)
        {
            _damageGetter = damageGetter;
        }

        public NodeStatus Tick()
        {
            HealthService.Instance.TakeDamage(
                _damageGetter()
            );
            return NodeStatus.Success;
        }
    }
}
