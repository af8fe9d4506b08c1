/*
 * A ghost that crosses a fixed horizontal path during a run and stays hidden otherwise. StartMove
 * places it at one side's start, faces it along the path and starts a coroutine that moves it to
 * the end at a constant speed. On arrival it hides itself and flips the direction, so successive
 * runs alternate between left and right.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(EdgeCollider2D))]
public class RedGhost : Ghost
{
    /// <summary>
    /// World positions; both paths lie at y 3.13.
    /// </summary>
    private Vector2 _leftStartPos = new Vector2(0.64f, 3.13f);
    private Vector2 _leftEndPos = new Vector2(5.3f, 3.13f);

    private Vector2 _rightStartPos = new Vector2(3.6f, 3.13f);
    private Vector2 _rightEndPos = new Vector2(-1.35f, 3.13f);

    /// <summary>
    /// Units per second: the left run covers 5.3 - 0.64 = 4.66 units and takes about 15.5 seconds.
    /// </summary>
    private float _moveSpeed = 0.3f;
    private bool _isLeftMove = true;
    private Coroutine _moveCoroutine;

    private Transform _RedGhostTransform;

    void Awake()
    {
        _RedGhostTransform = transform;
        // The ghost starts hidden, and StartMove shows it.
        gameObject.SetActive(false);
    }

    public void StartMove()
    {
        // A call made while a run is in progress is ignored.
        if (_moveCoroutine == null)
        {
            Vector2 startPos = _isLeftMove ? _leftStartPos : _rightStartPos;
            Vector2 endPos = _isLeftMove ? _leftEndPos : _rightEndPos;
            // Turning 180 degrees about y mirrors the ghost for the left run.
            float yAngle = _isLeftMove ? 180f : 0f;


            _RedGhostTransform.position = startPos;
            _RedGhostTransform.rotation = Quaternion.Euler(0f, yAngle, 0f);

            gameObject.SetActive(true);
            if (_moveCoroutine != null)
                StopCoroutine(_moveCoroutine);

            _moveCoroutine = StartCoroutine(MoveToPosition(endPos));
        }
    }

    private IEnumerator MoveToPosition(Vector2 targetPos)
    {
        // The move ends once the ghost is within 0.01 units of the target.
        while (Vector2.Distance(_RedGhostTransform.position, targetPos) > 0.01f)
        {
            _RedGhostTransform.position = Vector2.MoveTowards(_RedGhostTransform.position, targetPos, _moveSpeed * Time.deltaTime);
            yield return null;
        }

        _isLeftMove = !_isLeftMove;
        gameObject.SetActive(false);
        _moveCoroutine = null;
    }
}
