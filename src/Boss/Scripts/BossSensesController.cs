using UnityEngine;

namespace Boss.Scripts
{
    /// <summary>
    /// Each ViewZoneType is a circle around the boss with its own radius.
    /// </summary>
    public class BossSensesController : MonoBehaviour
    {
        [SerializeField] private float triggerRadius, meleeAttackRadius, rangedAttackRadius;

        public bool IsPositionInZone(Vector3 position, ViewZoneType zone)
        {
            float radius = zone switch
            {
                ViewZoneType.Trigger => triggerRadius,
                ViewZoneType.MeleeAttack => meleeAttackRadius,
                _ => rangedAttackRadius
            };
            return Vector2.Distance(transform.position, position) <= radius;
        }
    }
}
