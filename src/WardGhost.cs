/*
 * Ghost that stays idle until StartMove, waits waitTime seconds, then chases playerTransform at
 * moveSpeed. StopMove snaps it back to the start point that ElectroShield sets and resets the
 * timer.
 */
using UnityEngine;

public class WardGhost : Ghost
{
    [Header("Settings")]
    public float waitTime = 5f;
    public float moveSpeed = 0.5f;

    [Header("Runtime")]
    public bool playerIsTrigger = false;
    public Transform playerTransform;
    private Vector3 startPosition;
    private float timer = 0f;
    private bool timerCompleted = false;

    private void Update()
    {
        if (!playerIsTrigger) return;

        if (!timerCompleted)
        {
            UpdateTimer();
        }
        else
        {
            GhostMoveTowardsPlayer();
        }
    }

    public void SetStartPosition(Transform positionGhost)
    {
        startPosition = positionGhost.position;
    }

    private void UpdateTimer()
    {
        // With a waitTime of 5 at 60 fps, about 300 frames pass before the chase begins.
        timer += Time.deltaTime;
        if (timer >= waitTime)
        {
            timerCompleted = true;
        }
    }

    public void StartMove(Transform player)
    {
        playerTransform = player;
        playerIsTrigger = true;
        timer = 0f;
        timerCompleted = false;
    }

    public void StopMove()
    {
        // startPosition is the zero vector unless SetStartPosition has been called.
        transform.position = startPosition;
        playerIsTrigger = false;
        playerTransform = null;
        timer = 0f;
        timerCompleted = false;
    }

    private void GhostMoveTowardsPlayer()
    {
        // If the target is lost, the chase ends through the same reset as StopMove.
        if (playerTransform == null)
        {
            StopMove();
            return;
        }

        // The conversion to Vector2 drops z, so the ghost's z becomes 0 while it chases.
        transform.position = Vector2.MoveTowards(transform.position, playerTransform.position, moveSpeed * Time.deltaTime);
    }
}
