/*
 * Ability where the caster moves to the target and back, a scratch effect spawns on the target,
 * and damage lands after the target shakes.
 */
using UnityEngine;
using System;

public class ScratchAbility : Ability
{
    [SerializeField]
    GameObject scratchEffect;

    public override void Initialise()
    {

    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        // The distance argument is the current caster-to-target gap; the second, empty callback
        // adds nothing.
        caster.Animate.MoveToAndBack(target.transform, 4f, Vector3.Distance(caster.transform.position, target.transform.position), () =>
        {
            var effect = Instantiate(scratchEffect, target.transform.position, Quaternion.identity);
            effect.transform.LookAt(transform.position);

            target.Animate.Shake(0.25f, 0.1f, 0.5f, () =>
            {
                // Plain attack minus defense, e.g. 5 against 7 gives -2, which CalculateDamage
                // raises to 1.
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
