/*
 * Node results; None marks a node that has not been ticked since its last reset.
 */
namespace AI.Scripts.BehaviorTree
{
    public enum NodeStatus
    {
        None, Running, Success, Failure
    }
}
