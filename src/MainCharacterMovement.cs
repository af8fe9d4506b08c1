/*
 * Moves the character from Input System actions. Update reads the move vector and sprint state and
 * feeds the animator parameters. FixedUpdate ramps a speed toward walk or sprint speed and applies
 * it as Rigidbody2D velocity. Started and canceled callbacks toggle the walking and running flags
 * on both the Animator and the FootstepController. OnEnable restores those flags if input is
 * already held; OnDisable unsubscribes, resets input, clears the flags and zeroes velocity.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// PlayerMovement - логика управления движением, объединяющая обработку ввода, обновление анимаций и физику движения.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class MainCharacterMovement : MonoBehaviour
{
    [Header("Movement Settings")] 
    [SerializeField] [Range(0f, 3f)] private float acceleration = 2f;
    [SerializeField] [Range(0.1f, 2.5f)] private float walkSpeed = 0.5f;
    [SerializeField] [Range(0.1f, 5f)] private float sprintSpeed = 0.75f;
    
    [Header("Input")]
    [SerializeField] private InputActionReference movement;
    [SerializeField] private InputActionReference sprint;

    [Header("Footsteps")]
    [SerializeField] private FootstepController footsteps;

    private float _currentSpeed;
    
    private Rigidbody2D _rb;
    private Animator _animator;
    
    /// <summary>
    /// _movementInput is the vector last read in Update. _lastInput keeps the last vector longer
    /// than 0.1 units, which is used for idle facing.
    /// </summary>
    private Vector2 _movementInput;
    private bool _isSprinting;
    private Vector2 _lastInput;

    /// <summary>
    /// Parameter names are hashed once, so per-frame animator calls skip the string lookup.
    /// </summary>
    private static readonly int IsWalking = Animator.StringToHash("IsWalking");
    private static readonly int InputX = Animator.StringToHash("InputX");
    private static readonly int InputY = Animator.StringToHash("InputY");
    private static readonly int LastInputX = Animator.StringToHash("LastInputX");
    private static readonly int LastInputY = Animator.StringToHash("LastInputY");
    private static readonly int IsRunning = Animator.StringToHash("IsRunning");

    private Action<InputAction.CallbackContext> _onMovementStarted;
    private Action<InputAction.CallbackContext> _onMovementCanceled;
    private Action<InputAction.CallbackContext> _onSprintStarted;
    private Action<InputAction.CallbackContext> _onSprintCanceled;

    public void TeleportTo(Transform point) => transform.position = point.position;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();

        // Создаем экземпляры делегатов, чтобы их можно было явно отписать
        _onMovementStarted = _ =>
        {
            // Starts are ignored while disabled. The cancel handlers have no such check, so the
            // flags can always be cleared.
            if (!enabled) return;
            _animator.SetBool(IsWalking, true);
            footsteps.SetWalking(true);
        };
        
        _onMovementCanceled = _ => 
        {
            // Records the vector that Update last read as the idle facing direction.
            _animator.SetFloat(LastInputX, _movementInput.x);
            _animator.SetFloat(LastInputY, _movementInput.y);
            _animator.SetBool(IsWalking, false);
            footsteps.SetWalking(false);
        };
        
        _onSprintStarted = _ => {
            if (!enabled) return;
            _animator.SetBool(IsRunning, true);
            footsteps.SetRunning(true);
        };
        
        _onSprintCanceled = _ => {
            _animator.SetBool(IsRunning, false);
            footsteps.SetRunning(false);
        };
    }

    private void OnEnable()
    {
        movement.action.started += _onMovementStarted;
        movement.action.canceled += _onMovementCanceled;
        sprint.action.started += _onSprintStarted;
        sprint.action.canceled += _onSprintCanceled;
        
        movement.action.Enable();
        sprint.action.Enable();
        
        // Handles input already held when the component is enabled by setting the same flags the
        // started callbacks would.
        var currentMove = movement.action.ReadValue<Vector2>();
        if (currentMove.sqrMagnitude > 0.01f)
        {
            _movementInput = currentMove;  // чтобы бежал дальше, как раньше
            _animator.SetBool(IsWalking, true);
            footsteps.SetWalking(true);

            if (sprint.action.IsPressed())
            {
                _animator.SetBool(IsRunning, true);
                footsteps.SetRunning(true);
            }
        }
    }


    private void OnDisable()
    {
        // явно отписываемся от событий ввода перед выключением
        movement.action.started -= _onMovementStarted;
        movement.action.canceled -= _onMovementCanceled;
        sprint.action.started -= _onSprintStarted;
        sprint.action.canceled -= _onSprintCanceled;
        
        // Handlers are removed before Reset, so any cancellation it causes never reaches the
        // lambdas; the flags are cleared explicitly below instead.
        if (movement.action.enabled)
            movement.action.Reset();
        if (sprint.action.enabled)
            sprint.action.Reset();

        // Uses _lastInput rather than the current input, so a released stick does not reset facing
        // to zero.
        _animator.SetFloat(LastInputX, _lastInput.x);
        _animator.SetFloat(LastInputY, _lastInput.y);
        _animator.SetBool(IsWalking, false);
        _animator.SetBool(IsRunning, false);
        footsteps.SetWalking(false);
        footsteps.SetRunning(false);
        
        sprint.action.Disable();
        // Without this, the body would keep its last velocity once FixedUpdate stops running.
        _rb.linearVelocity = Vector2.zero;
    }

    private void Update()
    {
        _movementInput = movement.action.ReadValue<Vector2>();

        // 0.01 on the squared magnitude equals 0.1 on the length.
        if (_movementInput.sqrMagnitude > 0.01f)
            _lastInput = _movementInput;
        
        _animator.SetFloat(InputX, _movementInput.x);
        _animator.SetFloat(InputY, _movementInput.y);
        
        _isSprinting = sprint.action.IsPressed();
    }

    private void FixedUpdate()
    {
        // Рассчитываем скорость с ускорением
        float targetSpeed = _isSprinting ? sprintSpeed : walkSpeed;
        // Speed rises with input and falls without it, at the same rate. Example: sprint 0.75 with
        // acceleration 2 and a 0.02 s step adds 0.03 per step and reaches full speed after 25
        // steps. Releasing sprint lowers the clamp to walkSpeed at once.
        if (_movementInput.magnitude > 0 && _currentSpeed >= 0)
        {
            _currentSpeed += acceleration * targetSpeed * Time.deltaTime;
        }
        else
        {
            _currentSpeed -= acceleration * targetSpeed * Time.deltaTime;
        }

        _currentSpeed = Mathf.Clamp(_currentSpeed, 0, targetSpeed);
        // Normalizing keeps diagonal movement from going faster. With no input the normalized
        // vector is zero, so the body stops at once while _currentSpeed only decays for the next
        // start.
        _rb.linearVelocity = _movementInput.normalized * _currentSpeed;
    }
}
