/*
 * Ability that steps the caster back, sends three ember effects at the target, then shakes the
 * target, applies damage and signals completion once.
 */
using UnityEngine;

public class EmberAbility : Ability
{

    [SerializeField]
    GameObject emberEffect;

    [SerializeField]
    float seperation;

    public override void Initialise()
    {

    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        // Forward is unit length, so the caster steps one unit behind itself; all later steps run
        // inside this callback.
        caster.Animate.MoveToAndBack(caster.transform.position - caster.transform.forward, 2, 1, () =>
        {
            var effect = Instantiate(emberEffect, caster.transform.position, Quaternion.identity);
            var effect2 = Instantiate(emberEffect, caster.transform.position + caster.transform.right * seperation, Quaternion.identity);
            var effect3 = Instantiate(emberEffect, caster.transform.position - caster.transform.right * seperation, Quaternion.identity);

            caster.Animate.WaitFor(0.2f, () =>
            {
                effect2.GetComponent<Animate>().MoveTo(target.transform, 3f);
                effect3.GetComponent<Animate>().MoveTo(target.transform, 3f);

                // Only the centre effect's arrival drives the rest; the flanking effects are not
                // awaited and are destroyed with it.
                effect.GetComponent<Animate>().MoveTo(target.transform, 3f, () =>
                {
                    target.Animate.Shake(1, 3, 2, () =>
                    {
                        // Doubled attack minus defense, e.g. attack 6 and defense 4 give 8; a
                        // negative result becomes 1.
                        var damage = caster.Data.attack * 2 - target.Data.defense;
                        damage = CalculateDamage(damage, target);
                        target.Damage(damage);

                        if (OnComplete != null)
                        {
                            OnComplete();
                            // The closure captures this parameter, so nulling it stops the
                            // callback from firing twice.
                            OnComplete = null;
                        }

                        Destroy(effect);
                        Destroy(effect2);
                        Destroy(effect3);
                    });
                });
            });
        });
    }
}
