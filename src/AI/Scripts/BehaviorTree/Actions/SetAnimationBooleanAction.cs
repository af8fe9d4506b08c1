/*
 * Holds an animator, a parameter name and a value, all fixed at construction. Because the action
 * keeps no state, it needs no Reset and writes the bool again on every tick it receives.
 */
using AI.Scripts.BehaviorTree.Common;
using UnityEngine;

namespace AI.Scripts.BehaviorTree.Actions
{
    /// <summary>
    /// Sets an animator bool and succeeds in the same tick.
    /// </summary>
    public class SetAnimationBooleanAction : IAction
    {
        private readonly Animator _animator;
        private readonly string _parameterName;
        private readonly bool _value;

        public SetAnimationBooleanAction(Animator animator, string parameterName, bool value)
        {
            _animator = animator;
            _parameterName = parameterName;
            _value = value;
        }
        
        public NodeStatus Tick()
        {
            _animator.SetBool(_parameterName, _value);
            return NodeStatus.Success;
        }

    }
}
