/*
 * Tries children in order, one child per tick. It succeeds on the first Success, stays on the
 * current child while it is Running, and fails after the last child fails; an empty selector
 * fails.
 */
using AI.Scripts.BehaviorTree.Common;

namespace AI.Scripts.BehaviorTree.Composite
{
    public class Selector : Node
    {
        public Selector(string name) : base(name) {}
        public override NodeStatus Tick()
        {
            if (currentIndex >= children.Count)
                return ReturnStatusAndReset(NodeStatus.Failure);

            switch (children[currentIndex].Tick())
            {
                case NodeStatus.Success:
                    return ReturnStatusAndReset(NodeStatus.Success);

                case NodeStatus.Running:
                    return ReturnStatus(NodeStatus.Running);

                case NodeStatus.Failure:
                    // Reports Running instead of trying the next child now, so three failing
                    // children cost three ticks.
                    currentIndex++;
                    return currentIndex == children.Count
                        ? ReturnStatusAndReset(NodeStatus.Failure)
                        : ReturnStatus(NodeStatus.Running);
            }

            return ReturnStatusAndReset(NodeStatus.Failure);
        }
    }
}
