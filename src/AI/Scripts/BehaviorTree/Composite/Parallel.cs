/*
 * Ticks every child on each tick. It fails and resets at the first Failure, stays Running while
 * any child runs, and succeeds and resets once all children succeed.
 */
using AI.Scripts.BehaviorTree.Common;

namespace AI.Scripts.BehaviorTree.Composite
{
    public class Parallel : Node
    {
        public Parallel(string name) : base(name) {}
        
        public override NodeStatus Tick()
        {
            bool isRunning = false;

            foreach (var child in children)
            {
                // Children that already succeeded are ticked again, because no result is kept for
                // each child.
                var status = child.Tick();

                if (status == NodeStatus.Running)
                {
                    isRunning = true;
                    continue;
                }

                if (status == NodeStatus.Failure)
                    return ReturnStatusAndReset(NodeStatus.Failure);
            }

            if (isRunning)
                return ReturnStatus(NodeStatus.Running);

            return ReturnStatusAndReset(NodeStatus.Success);
        }
    }
}
