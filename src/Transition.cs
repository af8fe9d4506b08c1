/*
 * Sets GameState to isLoading when a transition starts and to isGame when it ends.
 */
using UnityEngine;

public class Transition : MonoBehaviour
{
    public void StartTransition()
    {
       GameState.gameState = State.isLoading;
    }

    public void EndTransition()
    {
        GameState.gameState = State.isGame;
    }
}
