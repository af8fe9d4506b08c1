/// <summary>
/// Lists two display modes for health: Hearts and ProgressBar.
/// </summary>
public enum HealthDisplayMode
{
    Hearts,
    ProgressBar
}
