/*
 * Base of the tree: a node holds ordered children, a cursor into them and the last status it
 * returned. Subclasses override Tick and report through ReturnStatus, or through
 * ReturnStatusAndReset when they finish so the subtree starts over. GetDebugInfo mirrors the names
 * and statuses of the children recursively.
 */
using System.Collections.Generic;

namespace AI.Scripts.BehaviorTree.Common
{
    public class Node
    {
        public string name;
        public NodeStatus CurrentStatus { get; protected set; }

        protected List<Node> children = new List<Node>();
        protected int currentIndex;

        public Node(string name = "Node")
        {
            this.name = name;
        }

        public void AddChild(Node child) => children.Add(child);

        public virtual NodeStatus Tick()
        {
            // The base node only forwards to the current child and never advances; with no
            // children it succeeds.
            if (children.Count > 0 && currentIndex < children.Count)
                return ReturnStatus(children[currentIndex].Tick());

            return ReturnStatus(NodeStatus.Success);
        }

        public virtual void Reset()
        {
            currentIndex = 0;
            CurrentStatus = NodeStatus.None;
            foreach (var child in children) 
                child.Reset();
        }
        
        protected NodeStatus ReturnStatus(NodeStatus status)
        {
            CurrentStatus = status;
            return status;
        }

        protected NodeStatus ReturnStatusAndReset(NodeStatus status)
        {
            // Resets first and then records the status, so the finished node still shows its
            // result while its children read None.
            Reset();
            CurrentStatus = status;
            return status;
        }
        
        public virtual List<NodeDebugInfo> GetDebugInfo()
        {
            List<NodeDebugInfo> infoList = new List<NodeDebugInfo>();
            foreach (var child in children)
            {
                infoList.Add(new NodeDebugInfo
                {
                    Name = child.name,
                    Status = child.CurrentStatus,
                    Children = child.GetDebugInfo()
                });
            }
            return infoList;
        }
    }
}
