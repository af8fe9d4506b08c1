/// <summary>
/// Names the three zones that the boss checks positions against.
/// </summary>
public enum ViewZoneType
{
    Trigger,
    MeleeAttack,
    RangedAttack
}
