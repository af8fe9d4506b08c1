/*
 * Fires an animator trigger once, then stays Running until layer 0 reports a state with the
 * trigger's name or until a timeout in seconds runs out.
 */
using AI.Scripts.BehaviorTree.Common;
using UnityEngine;

namespace AI.Scripts.BehaviorTree.Actions
{
    public class SetAnimationTriggerAction : IAction
    {
        private readonly Animator _animator;
        private readonly string _triggerName;

        private readonly float _timeout;
        private bool _started;
        private float _elapsedTime;

        public SetAnimationTriggerAction(Animator animator, string triggerName, float timeout = 2f)
        {
            _animator = animator;
            _triggerName = triggerName;
            _timeout = timeout;
        }

        public NodeStatus Tick()
        {
            if (!_started)
            {
                _animator.SetTrigger(_triggerName);
                _elapsedTime = 0f;
                _started = true;
            }

            _elapsedTime += Time.deltaTime;

            AnimatorStateInfo state = _animator.GetCurrentAnimatorStateInfo(0);
            
            // Succeeds as soon as that state is entered and is still in its first loop, not when
            // it ends; the default 2 second timeout ends the wait if no state carries that name.
            if ((state.IsName(_triggerName) && state.normalizedTime < 1f) || _elapsedTime >= _timeout)
            {
                return NodeStatus.Success;
            }

            return NodeStatus.Running;
        }

        /// <summary>
        /// Lets the next tick fire the trigger again.
        /// </summary>
        public void Reset()
        {
            _started = false;
            _elapsedTime = 0f;
        }
    }
}
