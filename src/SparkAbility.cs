/*
 * Ability where the caster moves toward the target and back, a spark effect spawns on the target,
 * and after the target shakes, damage is applied and completion signalled once.
 */
using UnityEngine;
using System;

public class SparkAbility : Ability
{
    [SerializeField]
    GameObject sparkEffect;

    public override void Initialise()
    {

    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        // Passes a fixed 1 where Scratch and Tackle pass the caster-to-target distance.
        caster.Animate.MoveToAndBack(target.transform, 4f, 1f, () =>
        {
            var effect = Instantiate(sparkEffect, target.transform.position, Quaternion.identity);
            target.Animate.Shake(1, 3, 2, () =>
            {
                var damage = caster.Data.attack - target.Data.defense;
                damage = CalculateDamage(damage, target);
                target.Damage(damage);

                if (OnComplete != null)
                {
                    OnComplete();
                    OnComplete = null;
                }

                Destroy(effect);
            });
        }, () =>
        {
        });
    }
}
