/*
 * Ability where the caster moves to the target and back, a tackle effect spawns at the target, and
 * damage follows the target's shake.
 */
using UnityEngine;
using System;

public class TackleAbility : Ability
{
    [SerializeField]
    GameObject tackleEffect;

    public override void Initialise()
    {

    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        caster.Animate.MoveToAndBack(target.transform, 4f, Vector3.Distance(caster.transform.position, target.transform.position), () =>
        {
            var effect = Instantiate(tackleEffect, target.transform.position, Quaternion.identity);
            target.Animate.Shake(0.1f, 0.1f, 0.5f, () =>
            {
                // Attack minus defense, e.g. 9 against 4 gives 5 before type bonuses.
                var damage = caster.Data.attack - target.Data.defense;
                damage = CalculateDamage(damage, target);
                target.Damage(damage);

                if (OnComplete != null)
                {
                    OnComplete();
                    OnComplete = null;
                }

                // The effect is destroyed only after OnComplete returns.
                Destroy(effect);
            });
        }, () =>
        {
        });
    }
}
