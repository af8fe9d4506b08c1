using System.Collections.Generic;

namespace AI.Scripts.BehaviorTree.Common
{
    /// <summary>
    /// Snapshot of one node for the debug view: its name, last status and the same for its children.
    /// </summary>
    public class NodeDebugInfo
    {
        public string Name;
        public NodeStatus Status;
        public List<NodeDebugInfo> Children = new List<NodeDebugInfo>();
    }
}
