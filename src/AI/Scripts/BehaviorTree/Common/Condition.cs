/*
 * Adapts a bool delegate to IAction: each tick evaluates the delegate afresh and returns Success
 * when it is true and Failure when it is false, with no state to reset.
 */
using System;

namespace AI.Scripts.BehaviorTree.Common
{
    public class Condition : IAction
    {
        private readonly Func<bool> _condition;
        
        public Condition(Func<bool> condition)
        {
            _condition = condition;
        }
        
        public NodeStatus Tick()
        {
            if (!_condition())
            {
                return NodeStatus.Failure;
            }
            return NodeStatus.Success;
        }
    }
}
