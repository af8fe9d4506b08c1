/*
 * Spawns a syringe prefab at a fixed height above the target's current position and succeeds in
 * the same tick. The damage is read from a delegate at spawn time and handed to the
 * SyringeController of the spawned object.
 */
using System;
using AI.Scripts.BehaviorTree;
using AI.Scripts.BehaviorTree.Common;
using UnityEngine;

namespace Boss.Scripts.AI.Actions
{
    public class ThrowSyringeAction : IAction
    {
        private readonly GameObject _syringePrefab;
        private readonly GameObject _target;

        private readonly float _spawnHeight;
        private readonly Func<float> _damageGetter;

        public ThrowSyringeAction(
            GameObject syringePrefab,
            GameObject target,
            float spawnHeight,
            Func<float> damageGetter
        )
        {
            _syringePrefab = syringePrefab;
            _target = target;
            _spawnHeight = spawnHeight;
            _damageGetter = damageGetter;
        }

        public NodeStatus Tick()
        {
            // Vector3.up is scaled by the height, so a target at (3, 1, 0) with height 2 gives a
            // spawn point of (3, 3, 0).
            Vector3 spawnPosition = _target.transform.position + Vector3.up * _spawnHeight;

            var syringeObj = UnityEngine.Object.Instantiate(
                _syringePrefab,
                spawnPosition,
                Quaternion.identity
            );

            var syringeController = syringeObj.GetComponent<SyringeController>();
            // A prefab without a SyringeController is still spawned, only without any damage set.
            if (syringeController)
            {
                syringeController.SetDamage(_damageGetter());
            }

            return NodeStatus.Success;
        }
    }
}
