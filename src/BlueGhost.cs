/*
 * A ghost that hurts the player only while the player's robe type is not blue; blue-robed players
 * and any other collider are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
public class BlueGhost : Ghost
{
    protected override void ControlCollision(Collider2D collision)
    {
        if (collision.CompareTag("Player") &&
           MainCharacterParameters.Instance.GetRobeType() != RobeTypes.Blue)
        {
            base.ControlCollision(collision);
        }
    }
}
