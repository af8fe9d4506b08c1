/*
 * Contract for leaf behaviours: Tick returns a status, and Reset does nothing by default.
 */
namespace AI.Scripts.BehaviorTree.Common
{
    public interface IAction
    {
        NodeStatus Tick();
        void Reset() {}
    }
}
