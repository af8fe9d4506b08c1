/*
 * Keeps the current game State in one static field that any script can read or set.
 */
using System;

[Serializable]
public class GameState
{
    public static State gameState;
}
