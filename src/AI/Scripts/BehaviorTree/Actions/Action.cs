using AI.Scripts.BehaviorTree.Common;

namespace AI.Scripts.BehaviorTree.Actions
{
    /// <summary>
    /// Runs the given code and succeeds in the same tick.
    /// </summary>
    public class Action : IAction
    {
        private readonly System.Action _action;

        public Action(System.Action action)
        {
            _action = action;
        }

        public NodeStatus Tick()
        {
            _action();
            return NodeStatus.Success;
        }
    }
}
