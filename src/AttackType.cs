/// <summary>
/// Lists two attack kinds as a plain enum: Damage and Shock.
/// </summary>
public enum AttackType
{
    Damage,
    Shock
}
