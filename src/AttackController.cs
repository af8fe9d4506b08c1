/*
 * Runs the player's light, heavy and shock attacks. An InputService press starts an attack only if
 * its cooldown has passed. A started attack plays a sound, turns the parent object's X scale
 * toward the target, sets an Animator trigger and fills that attack's cooldown bar, which Update
 * then drains from the stored timestamps. A coroutine restores the original X scale once the
 * animator leaves the attack's states. When the trigger collider touches a collider, Type decides
 * the effect: a shock hit stuns a BossBehaviorTree, and otherwise a BossHealthController takes
 * damage.
 */
using Boss.Scripts;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс, описывающий логику работы атаки в зависимости от её типа.
/// Подключён к дочернему объекту объекта игрока.
/// </summary>
public class AttackController : MonoBehaviour
{
    /// <summary>
    /// Seconds between uses of each attack. Compared against Time.time in CanUseAttack, and also
    /// used as the divisor that turns elapsed time into bar fill.
    /// </summary>
    [SerializeField] private float lightCooldown = 1.5f;
    [SerializeField] private float heavyCooldown = 20f;
    [SerializeField] private float shockCooldown = 10f;

    /// <summary>
    /// Amount passed to BossHealthController.TakeDamage on each entry into the trigger.
    /// </summary>
    [SerializeField] private float damage = 1f;
    [SerializeField] private Animator animator;
    
    /// <summary>
    /// Optional UI images whose fillAmount shows the remaining cooldown: 1 right after use and 0
    /// when ready. Every access is null-checked, so any of them can be left unassigned.
    /// </summary>
    [SerializeField] private Image lightCooldownProgressBar;
    [SerializeField] private Image heavyCooldownProgressBar;
    [SerializeField] private Image shockCooldownProgressBar;
    
    /// <summary>
    /// Point the character turns toward when attacking; while it is null, attacks never flip the
    /// scale.
    /// </summary>
    [SerializeField] private Transform target;
    [SerializeField] private SpriteRenderer spriteRenderer;

    /// <summary>
    /// This class never assigns Type; only OnTriggerEnter2D reads it, to choose between stunning
    /// and damaging.
    /// </summary>
    public AttackType Type;

    /// <summary>
    /// Time.time of the last accepted press of each attack; these drive both the cooldown checks
    /// and the bar fill.
    /// </summary>
    private float _lastShockAttackTime;
    private float _lastLightAttackTime;
    private float _lastHeavyAttackTime;
    
    private Transform _playerTransform;
    /// <summary>
    /// The parent's X scale as read in Start. Its sign defines which way counts as right, and it is
    /// the value written back after every attack.
    /// </summary>
    private float _initialScaleX;
    /// <summary>
    /// Handle of the pending restore coroutine, kept so that a new attack can cancel the previous
    /// wait.
    /// </summary>
    private Coroutine _restoreScaleCoroutine;
    
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps input presses from reaching a disabled
    /// or destroyed object.
    /// </summary>
    private void OnEnable()
    {
        InputService.OnLightAttackPressed += OnLightAttackPressed;
        InputService.OnHeavyAttackPressed += OnHeavyAttackPressed;
        InputService.OnShockAttackPressed += OnShockAttackPressed;
    }

    private void Start()
    {
        // Backdates all three timestamps so every attack is ready at once. Example: cooldowns 1.5,
        // 20 and 10 with Time.time 0 give -21, so each check passes and each bar computes a fill
        // of 0.
        var startTime = Time.time - Mathf.Max(shockCooldown, lightCooldown, heavyCooldown) - 1f;
        _lastShockAttackTime = startTime;
        _lastLightAttackTime = startTime;
        _lastHeavyAttackTime = startTime;
        
        // Bars start empty, which here means ready.
        if (lightCooldownProgressBar != null)
        {
            lightCooldownProgressBar.fillAmount = 0f;
        }

        if (heavyCooldownProgressBar != null)
        {
            heavyCooldownProgressBar.fillAmount = 0f;
        }

        if (shockCooldownProgressBar != null)
        {
            shockCooldownProgressBar.fillAmount = 0f;
        }

        // Сохраняем оригинальный SpriteRenderer
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            if (spriteRenderer == null)
            {
                spriteRenderer = GetComponentInChildren<SpriteRenderer>();
            }
        }

        // Получаем Transform игрока (родительский объект)
        _playerTransform = transform.parent;
        // Without a parent, this object's own transform is flipped and restored instead.
        if (_playerTransform == null)
        {
            _playerTransform = transform;
        }

        // Сохраняем исходный масштаб
        _initialScaleX = _playerTransform.localScale.x;
    }

    private void OnDisable()
    {
        InputService.OnLightAttackPressed -= OnLightAttackPressed;
        InputService.OnHeavyAttackPressed -= OnHeavyAttackPressed;
        InputService.OnShockAttackPressed -= OnShockAttackPressed;
    }

    private void Update()
    {
        UpdateCooldownProgressBars();
    }

    /// <summary>
    /// All three handlers follow the same order: cooldown check, sound, flip toward the target,
    /// timestamp, Animator trigger, restore coroutine, full bar. A press during cooldown does
    /// nothing and is not queued.
    /// </summary>
    private void OnHeavyAttackPressed()
    {
        if (CanUseAttack(_lastHeavyAttackTime, heavyCooldown))
        {
            SoundService.Play("HeavyAttack");
            FlipSpriteTowardsTarget();
            _lastHeavyAttackTime = Time.time;
            animator.SetTrigger("IsHeavyAttack");
            // The prefix must match Animator states named prefix + "Idle" and prefix + "Running".
            // If no state matches, the wait ends at once and the flip is undone one frame after
            // the attack starts.
            StartRestoreScaleCoroutine("AttackHeavy");
            if (heavyCooldownProgressBar != null)
            {
                heavyCooldownProgressBar.fillAmount = 1f;
            }
        }
    }

    private void OnLightAttackPressed()
    {
        if (CanUseAttack(_lastLightAttackTime, lightCooldown))
        {
            SoundService.Play("LightAttack");
            FlipSpriteTowardsTarget();
            _lastLightAttackTime = Time.time;
            animator.SetTrigger("IsLightAttack");
            StartRestoreScaleCoroutine("AttackLight");
            if (lightCooldownProgressBar != null)
            {
                lightCooldownProgressBar.fillAmount = 1f;
            }
        }
    }

    private void OnShockAttackPressed()
    {
        if (CanUseAttack(_lastShockAttackTime, shockCooldown))
        {
            SoundService.Play("LightAttack");
            FlipSpriteTowardsTarget();
            _lastShockAttackTime = Time.time;
            animator.SetTrigger("IsShockAttack");
            StartRestoreScaleCoroutine("AttackShock");
            if (shockCooldownProgressBar != null)
            {
                shockCooldownProgressBar.fillAmount = 1f;
            }
        }
    }

    /// <summary>
    /// Проверяет, прошёл ли кулдаун атаки
    /// </summary>
    private bool CanUseAttack(float lastAttackTime, float cooldown)
    {
        // Example: a last use at 10.0 with a cooldown of 1.5 allows the next use from 11.5 onward,
        // including 11.5 itself.
        return Time.time >= lastAttackTime + cooldown;
    }

    /// <summary>
    /// Переворачивает спрайт(включая дочерние) в сторону цели
    /// </summary>
    private void FlipSpriteTowardsTarget()
    {
        // When there is nothing to face, the current scale is left as it is.
        if (target == null || _playerTransform == null) return;

        // Only the horizontal offset matters. A target within 0.01 units horizontally keeps the
        // current facing.
        Vector3 direction = target.position - _playerTransform.position;
        
        // Определяем направление по оси X
        if (Mathf.Abs(direction.x) > 0.01f)
        {
            Vector3 scale = _playerTransform.localScale;
            float absScaleX = Mathf.Abs(_initialScaleX);
            
            // Если исходный масштаб положительный, то положительный = вправо, отрицательный = влево
            // Если исходный масштаб отрицательный, то отрицательный = вправо, положительный = влево
            if (_initialScaleX > 0)
            {
                // Only the sign changes and the magnitude is kept. Example: an initial X scale of
                // 2 with the target to the left gives -2; an initial scale of -2 with the target
                // to the left gives 2.
                scale.x = direction.x < 0 ? -absScaleX : absScaleX;
            }
            else
            {
                scale.x = direction.x < 0 ? absScaleX : -absScaleX;
            }
            
            _playerTransform.localScale = scale;
        }
    }

    /// <summary>
    /// Запускает корутину для восстановления масштаба после атаки
    /// </summary>
    private void StartRestoreScaleCoroutine(string attackStatePrefix)
    {
        // Only one restore wait runs at a time. Because _initialScaleX is fixed, restoring after
        // the newest attack gives the same result.
        if (_restoreScaleCoroutine != null)
        {
            StopCoroutine(_restoreScaleCoroutine);
        }
        _restoreScaleCoroutine = StartCoroutine(RestoreScaleAfterAttack(attackStatePrefix));
    }

    /// <summary>
    /// Корутина для восстановления масштаба после завершения атаки
    /// </summary>
    private System.Collections.IEnumerator RestoreScaleAfterAttack(string attackStatePrefix)
    {
        if (_playerTransform == null)
            yield break;

        // Ждем один кадр, чтобы анимация начала воспроизводиться
        yield return null;

        // Ждем, пока мы вернемся из состояния атаки в idle или running
        while (IsInAttackState(attackStatePrefix))
        {
            // Polls once per frame. It keeps waiting while layer 0's current state is one of this
            // attack's states, including while a transition out of that state is still running.
            yield return null;
        }

        // Восстанавливаем исходный масштаб
        RestoreInitialScale();
        // Clearing the handle lets the next attack skip StopCoroutine.
        _restoreScaleCoroutine = null;
    }

    /// <summary>
    /// Проверяет, находимся ли мы в состоянии атаки (по префиксу имени состояния)
    /// </summary>
    private bool IsInAttackState(string attackStatePrefix)
    {
        // With no animator, the attack counts as already over, so the scale is restored right
        // after the one-frame wait.
        if (animator == null)
            return false;

        // Only the base layer (index 0) is checked.
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        
        // Состояния атаки называются по префиксу с окончанием Idle или Running
        return stateInfo.IsName(attackStatePrefix + "Idle") || 
               stateInfo.IsName(attackStatePrefix + "Running");
    }

    /// <summary>
    /// Восстанавливает исходный масштаб объекта
    /// </summary>
    private void RestoreInitialScale()
    {
        if (_playerTransform == null) return;

        Vector3 scale = _playerTransform.localScale;
        // Only X is reset; Y and Z keep whatever values they currently have.
        scale.x = _initialScaleX;
        _playerTransform.localScale = scale;
    }

    /// <summary>
    /// Обновляет прогресс-бары кулдаунов атак
    /// </summary>
    private void UpdateCooldownProgressBars()
    {
        if (lightCooldownProgressBar != null)
        {
            // Fill is the fraction of the cooldown still left. Example: light cooldown 1.5 with
            // 0.6 s elapsed gives 1 - 0.4 = 0.6. Clamp01 holds the fill at 0 once elapsed passes
            // the cooldown.
            float elapsed = Time.time - _lastLightAttackTime;
            float fillAmount = 1f - Mathf.Clamp01(elapsed / lightCooldown);
            lightCooldownProgressBar.fillAmount = fillAmount;
        }

        // Обновляем прогресс-бар кулдауна тяжелой атаки
        if (heavyCooldownProgressBar != null)
        {
            // Example: heavy cooldown 20 with 5 s elapsed gives a fill of 0.75.
            float elapsed = Time.time - _lastHeavyAttackTime;
            float fillAmount = 1f - Mathf.Clamp01(elapsed / heavyCooldown);
            heavyCooldownProgressBar.fillAmount = fillAmount;
        }

        if (shockCooldownProgressBar != null)
        {
            float elapsed = Time.time - _lastShockAttackTime;
            float fillAmount = 1f - Mathf.Clamp01(elapsed / shockCooldown);
            shockCooldownProgressBar.fillAmount = fillAmount;
        }
    }

    /// <summary>
    /// Вызывает удар по объектам противника
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // A shock hit on an object with BossBehaviorTree stuns it and returns, so that contact
        // deals no damage. A shock hit on an object without it falls through to the damage path.
        if (Type == AttackType.Shock && other.TryGetComponent(out BossBehaviorTree boss))
        {
            boss.SetStunned(true);
            return;
        }

        // Damage applies once per entry into the trigger; staying inside does not repeat it.
        if (other.TryGetComponent(out BossHealthController bossHealthController))
        {
            bossHealthController.TakeDamage(damage);
        }
    }
}
