/// <summary>
/// Declares a single Kill method for the types that implement it.
/// </summary>
public interface IKillable
{
    void Kill();
}
