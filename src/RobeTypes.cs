/// <summary>
/// Lists three robe kinds, with None as the default zero value.
/// </summary>
public enum RobeTypes
{
    None,
    White,
    Blue
}
