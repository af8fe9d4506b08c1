/*
 * Runs children in order, one child per tick. It fails and resets on the first Failure and
 * succeeds and resets after the last Success; an empty sequence succeeds.
 */
using AI.Scripts.BehaviorTree.Common;

namespace AI.Scripts.BehaviorTree.Composite
{
    public class Sequence : Node
    {
        public Sequence(string name) : base(name) {}
        
        public override NodeStatus Tick()
        {
            if (currentIndex >= children.Count)
                return ReturnStatusAndReset(NodeStatus.Success);

            switch (children[currentIndex].Tick())
            {
                case NodeStatus.Running:
                    return ReturnStatus(NodeStatus.Running);

                case NodeStatus.Failure:
                    return ReturnStatusAndReset(NodeStatus.Failure);

                case NodeStatus.Success:
                    // Moving on costs a tick, so a sequence of four instant actions needs four
                    // ticks to finish.
                    currentIndex++;

                    return currentIndex == children.Count
                        ? ReturnStatusAndReset(NodeStatus.Success)
                        : ReturnStatus(NodeStatus.Running);
            }

            // Reached only when a child returns None.
            return ReturnStatusAndReset(NodeStatus.Success);
        }
    }
}
