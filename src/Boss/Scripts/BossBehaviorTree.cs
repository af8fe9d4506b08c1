/*
 * Builds the boss AI and drives it as a priority selector ticked once per Update. The branches run
 * in this order: stun, rage, melee attack, ranged attack, chase, waiting for the target to enter
 * the trigger zone, and a short idle delay. Conditions read the serialized flags and sensor
 * queries through lambdas, and damage and speed are read through getters, so rage changes reach
 * running actions. Because the selector tries one branch per tick and stays on a running branch,
 * higher branches are checked again only after the running branch ends, unless SetStunned resets
 * the whole tree.
 */
using AI.Scripts.BehaviorTree.Actions;
using AI.Scripts.BehaviorTree.Common;
using AI.Scripts.BehaviorTree.Composite;
using AI.Scripts.BehaviorTree.Nodes;
using Boss.Scripts.AI.Actions;
using UnityEngine;

namespace Boss.Scripts
{
    public class BossBehaviorTree : MonoBehaviour
    {
        [Header("Components references")][SerializeField]
        private BossSensesController bossSensesController;
        [SerializeField] private BossHealthController bossHealthController;
        [SerializeField] private SpriteRenderer spriteRenderer;
        [SerializeField] private Animator animator;
        [SerializeField] private GameObject target;
        [SerializeField] private PolygonCollider2D area;
        [SerializeField] private GameObject syringePrefab;

        [Header("Boss AI parameters")]
        [Range(0f, 100f)]
        [SerializeField] private float rageHealthPercent = 40f;
        [SerializeField] private float meleeDamage = 10f;
        [SerializeField] private float rangeDamage = 5f;
        [SerializeField] private float speed = 0.5f;
        [SerializeField] private float dashSpeed = 5f;

        /// <summary>
        /// Runtime flags, serialized so they show in the Inspector. This class only ever sets
        /// isFighting and inRage to true; isStunned is set by SetStunned and cleared by the stun
        /// branch.
        /// </summary>
        [SerializeField] private bool isFighting;
        [SerializeField] private bool inRage = false;
        [SerializeField] private bool isStunned = false;

        private Node _root;

        public void SetStunned(bool value)
        {
            // Resetting abandons whatever branch is running, such as a dash or a chase, so the
            // next Update restarts the selector at the stun branch. Start must have built _root
            // first.
            if (value)
            {
                _root.Reset();
            }
            isStunned = value;
        }

        /// <summary>
        /// The root's own entry is built here because Node.GetDebugInfo only describes children.
        /// </summary>
        public NodeDebugInfo GetDebugInfo()
        {
            return new NodeDebugInfo
            {
                Name = _root.name,
                Status = _root.CurrentStatus,
                Children = _root.GetDebugInfo()
            };
        }
        private void Start()
        {
            _root = new Selector("Root");
            
            _root.AddChild(CreateStunBehavior());
            _root.AddChild(CreateRageBehavior());
            _root.AddChild(CreateMeleeAttackBehavior());
            _root.AddChild(CreateRangeAttackBehavior());
            _root.AddChild(CreateChaseBehavior());
            _root.AddChild(CreateWaitingBehavior());
            // Fallback that ends in Success after 0.1 seconds, which resets the root so the scan
            // restarts from the stun branch.
            _root.AddChild(
                new ActionNode("Waiting 0.1 second", new DelayAction(0.1f))
            );
        }
        
        private void Update()
        {
            // One tick per frame, so every step in a sequence and every failed branch costs a
            // frame.
            _root.Tick();
        }

        private Node CreateStunBehavior()
        {
            var sequence = new Sequence("Stun");
            // Only the condition step can fail, so once stunned the branch runs to its end and
            // clears the flag itself after the 5 second wait.
            sequence.AddChild(new ActionNode("If stunned",
                new Condition(() => isStunned)));
            sequence.AddChild(new ActionNode("Reset animation", new SetAnimationBooleanAction(animator, "IsMoving", false)));
            sequence.AddChild(new ActionNode("Play sound", new PlaySoundAction("BossShock")));
            sequence.AddChild(new ActionNode("Wait 5 second", new DelayAction(5f)));
            sequence.AddChild(new ActionNode("Reset stun",
                new Action(() =>
                {
                    isStunned = false;
                })));
            return sequence;
        }

        private Node CreateRageBehavior()
        {
            var sequence = new Sequence("Rage");
            sequence.AddChild(new ActionNode("Check health < 40%",
                new Condition(() => !inRage && bossHealthController.HealthPercent <= rageHealthPercent)));
            sequence.AddChild(new ActionNode("Play sound", new PlaySoundAction("BossRage")));
            sequence.AddChild(new ActionNode("Play animation (with delay)", new SetAnimationTriggerAction(animator, "Rage")));
            sequence.AddChild(new ActionNode("Set rage mode",
                new Action(() =>
                {
                    // Applied once: meleeDamage 10 becomes 12.5, rangeDamage 5 becomes 6.25 and
                    // speed 0.5 becomes 0.75, while dashSpeed was copied into the dash actions at
                    // build time and stays unchanged.
                    inRage = true;
                    
                    rangeDamage *= 1.25f;
                    meleeDamage *= 1.25f;
                    speed *= 1.5f;
                })));
            sequence.AddChild(new ActionNode("Wait 1 second", new DelayAction(1f)));
            return sequence;
        }

        private Node CreateMeleeAttackBehavior()
        {
            var sequence = new Sequence("Melee attack");
            sequence.AddChild(new ActionNode("Check melee range",
                new Condition(() =>
                    bossSensesController.IsPositionInZone(target.transform.position, ViewZoneType.MeleeAttack))));
            sequence.AddChild(new ActionNode("Play sound", new PlaySoundAction("BossMeleeAttack")));
            // Damage is dealt on the tick after the sound and before the animation, and the getter
            // sees any rage bonus.
            sequence.AddChild(new ActionNode("Deal damage", new DealDamageAction(() => meleeDamage)));
            sequence.AddChild(new ActionNode("Look at target", new LookAtTargetAction(target, transform, spriteRenderer)));
            sequence.AddChild(new ActionNode("Play animation (with delay)", new SetAnimationTriggerAction(animator, "IsMeleeAttack")));
            // After the attack the boss dashes to a random point in the area and then waits, which
            // holds the selector on this branch until the wait ends.
            sequence.AddChild(new ActionNode("Dash", new DashAction(transform, area, dashSpeed)));
            sequence.AddChild(new ActionNode("Wait 1 second", new DelayAction(5f)));
            return sequence;
        }

        private Node CreateRangeAttackBehavior()
        {
            var sequence = new Sequence("Range attack");
            sequence.AddChild(new ActionNode("Check range",
                new Condition(() =>
                    bossSensesController.IsPositionInZone(target.transform.position, ViewZoneType.RangedAttack))));
            sequence.AddChild(new ActionNode("Play sound", new PlaySoundAction("BossRangeAttack")));
            // The syringe spawns 2 units above the target, and rangeDamage is read when it is
            // thrown.
            sequence.AddChild(new ActionNode("Throw syringe", new ThrowSyringeAction(syringePrefab, target, 2f, () => rangeDamage)));
            sequence.AddChild(new ActionNode("Wait 0.5 second", new DelayAction(0.5f)));
            sequence.AddChild(new ActionNode("Dash", new DashAction(transform, area, dashSpeed)));
            sequence.AddChild(new ActionNode("Wait 1 second", new DelayAction(5f)));
            return sequence;
        }

        private Node CreateChaseBehavior()
        {
            var sequence = new Sequence("Chase");
            sequence.AddChild(new ActionNode("Is fighting", new Condition(() => isFighting)));
            sequence.AddChild(new ActionNode("Disable moving animation", new SetAnimationBooleanAction(animator, "IsMoving", true)));
            var parallel = new Parallel("Moving parallel");
            // The move keeps the parallel Running until the boss is within 0.1 units of the
            // target, while the look step re-aims the sprite on each tick.
            parallel.AddChild(new ActionNode("Move to player", new MoveToAction(transform, target.transform, () => speed)));
            parallel.AddChild(new ActionNode("Look at player", new LookAtTargetAction(target, transform, spriteRenderer)));
            sequence.AddChild(parallel);
            // Reached only when the chase completes; a stun reset skips this step, and the stun
            // branch clears IsMoving itself.
            sequence.AddChild(new ActionNode("Disable moving animation", new SetAnimationBooleanAction(animator, "IsMoving", false)));
            return sequence;
        }
        
        private Node CreateWaitingBehavior()
        {
            var sequence = new Sequence("Waiting");
            // The !isFighting check lets this branch complete only once; after that the chase
            // branch, which comes earlier in the selector, takes over.
            sequence.AddChild(new ActionNode("If target in trigger zone",
                new Condition(() =>
                                !isFighting &&
                                bossSensesController.IsPositionInZone(target.transform.position, ViewZoneType.Trigger))));
            sequence.AddChild(new ActionNode("Start fight", new Action(() =>
            {
                isFighting = true;
            })));
            return sequence;
        }
    }
}
