/*
 * Leaf node that wraps an IAction and stores the action's status for debugging. Reset clears that
 * status and the action's own state, since a leaf has no children to reset.
 */
using AI.Scripts.BehaviorTree.Common;

namespace AI.Scripts.BehaviorTree.Nodes
{
    public class ActionNode : Node
    {
        private readonly IAction _action;
        
        public ActionNode(string name, IAction action) : base(name)
        {
            _action = action;
        }

        public override NodeStatus Tick()
        {
            return ReturnStatus(_action.Tick());
        }

        public override void Reset()
        {
            CurrentStatus = NodeStatus.None;
            _action.Reset();
        }
    }
}
