/// <summary>
/// Lists four states, with isGame as the default zero value.
/// </summary>
public enum State
{
    isGame,
    isPause,
    isLoading,
    isMiniGame
}
