using AI.Scripts.BehaviorTree.Common;
using UnityEngine;

namespace AI.Scripts.BehaviorTree.Actions
{
    /// <summary>
    /// Sets an animator bool and succeeds in the same tick; the field name is reused for a bool
    /// parameter.
    /// </summary>
    public class SetAnimationBooleanAction : IAction
    {
        private readonly Animator _animator;
        private readonly string _triggerName;
        private readonly bool _value;

        public SetAnimationBooleanAction(Animator animator, string triggerName, bool value)
        {
            _animator = animator;
            _triggerName = triggerName;
            _value = value;
        }
        
        public NodeStatus Tick()
        {
            _animator.SetBool(_triggerName, _value);
            return NodeStatus.Success;
        }

    }
}
