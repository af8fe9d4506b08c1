/*
 * Turns the agent to face a target along the x axis and succeeds in the same tick. It sets
 * SpriteRenderer.flipX when a renderer is given, and otherwise rewrites localScale.x from the
 * scale captured at construction.
 */
using UnityEngine;
using AI.Scripts.BehaviorTree.Common;

namespace AI.Scripts.BehaviorTree.Actions
{
    public class LookAtTargetAction : IAction
    {
        private readonly GameObject _target;
        private readonly Transform _transform;
        private readonly SpriteRenderer _spriteRenderer;
        
        private float _initialScaleX;

        public LookAtTargetAction(GameObject target, Transform agentTransform, SpriteRenderer agentSpriteRenderer)
        {
            _target = target;
            _transform = agentTransform;
            _spriteRenderer = agentSpriteRenderer;
            // Captured once so that every flip is rebuilt from the original magnitude and sign,
            // not from the scale the last flip left behind.
            _initialScaleX = _transform.localScale.x;
        }

        public NodeStatus Tick()
        {
            Vector3 targetPos = _target.transform.position;
            Vector3 agentPos = _transform.position;
            Vector3 direction = targetPos - agentPos;

            FlipSprite(direction.x);
            return NodeStatus.Success;
        }

        private void FlipSprite(float directionX)
        {
            // Dead zone: when the target is nearly straight above or below, the current facing is
            // kept.
            if (Mathf.Abs(directionX) < 0.01f)
                return;

            // Если есть SpriteRenderer → используем flipX
            if (_spriteRenderer)
            {
                _spriteRenderer.flipX = directionX > 0;
            }
            // Иначе используем localScale.x
            else
            {
                Vector3 scale = _transform.localScale;

                float absInitialScale = Mathf.Abs(_initialScaleX);
                
                // A target to the right flips the sign of the initial scale and one to the left
                // restores it, so initial 2 gives -2 and 2, and initial -2 gives 2 and -2.
                if (_initialScaleX > 0f)
                {
                    scale.x = directionX > 0 ? -absInitialScale : absInitialScale;
                }
                else
                {
                    scale.x = directionX > 0 ? absInitialScale : -absInitialScale;
                }

                _transform.localScale = scale;
            }
        }
    }
}
