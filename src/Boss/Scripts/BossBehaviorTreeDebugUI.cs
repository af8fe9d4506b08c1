/*
 * Renders the names and statuses of the boss tree's nodes as an indented, colour-coded text tree
 * in a TextMeshPro label. Update refreshes the label at most once per updateInterval seconds and
 * clears it while debugging is off or a reference is missing. UpdateDebugText rebuilds a reused
 * StringBuilder from BossBehaviorTree.GetDebugInfo, walking the tree depth first.
 */
using System.Text;
using AI.Scripts.BehaviorTree;
using AI.Scripts.BehaviorTree.Common;
using TMPro;
using UnityEngine;

namespace Boss.Scripts
{
    public class BossBehaviorTreeDebugUI : MonoBehaviour
    {
        [Header("References")]
        [SerializeField] private BossBehaviorTree bossBehaviorTree;
        [SerializeField] private TextMeshProUGUI debugText;

        [Header("Settings")]
        [SerializeField] private bool showDebug = true;
        [SerializeField] private float updateInterval = 0.1f;

        [SerializeField] private Color noneColor = Color.gray;
        [SerializeField] private Color runningColor = Color.yellow;
        [SerializeField] private Color successColor = Color.green;
        [SerializeField] private Color failureColor = Color.red;

        /// <summary>
        /// Starts at 0, so the first refresh comes once Time.time reaches updateInterval.
        /// </summary>
        private float _lastUpdateTime;
        private readonly StringBuilder _stringBuilder = new StringBuilder();

        private void Update()
        {
            if (!showDebug || bossBehaviorTree == null || debugText == null)
            {
                // Cleared on every such frame so that stale text does not stay on screen.
                if (debugText != null)
                {
                    debugText.text = "";
                }
                return;
            }

            if (Time.time - _lastUpdateTime >= updateInterval)
            {
                UpdateDebugText();
                _lastUpdateTime = Time.time;
            }
        }

        private void UpdateDebugText()
        {
            _stringBuilder.Clear();
            
            var rootInfo = bossBehaviorTree.GetDebugInfo();
            BuildDebugString(rootInfo, 0);
            
            debugText.text = _stringBuilder.ToString();
        }

        private void BuildDebugString(NodeDebugInfo nodeInfo, int indent)
        {
            // Adds two spaces per level, then + for a node with children and - for a leaf, so a
            // leaf at depth 2 reads "    - Is fighting [<color=#00FF00>Success</color>]".
            for (int i = 0; i < indent; i++)
            {
                _stringBuilder.Append("  ");
            }

            if (nodeInfo.Children.Count > 0)
                _stringBuilder.Append("+ ");
            else
                _stringBuilder.Append("- ");
            
            // Add node name
            _stringBuilder.Append(nodeInfo.Name);
            
            // Add status with color
            _stringBuilder.Append(" [");
            string colorHex = GetStatusColorHex(nodeInfo.Status);
            // TextMeshPro rich-text colour tags wrap only the status, not the name.
            _stringBuilder.Append($"<color={colorHex}>");
            _stringBuilder.Append(nodeInfo.Status);
            _stringBuilder.Append("</color>");
            _stringBuilder.Append("]");
            
            _stringBuilder.AppendLine();

            // Recursively build children
            foreach (var child in nodeInfo.Children)
            {
                BuildDebugString(child, indent + 1);
            }
        }

        private string GetStatusColorHex(NodeStatus status)
        {
            Color color = status switch
            {
                NodeStatus.None => noneColor,
                NodeStatus.Running => runningColor,
                NodeStatus.Success => successColor,
                NodeStatus.Failure => failureColor,
                _ => Color.white
            };

            // ToHtmlStringRGB drops alpha, so Color.green yields #00FF00.
            return $"#{ColorUtility.ToHtmlStringRGB(color)}";
        }

        /// <summary>
        /// Hiding only stops the refreshes; Update then keeps the label empty.
        /// </summary>
        public void ToggleDebug()
        {
            showDebug = !showDebug;
        }

        public void SetDebugEnabled(bool value)
        {
            showDebug = value;
        }
    }
}
