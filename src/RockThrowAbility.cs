/*
 * Ability that lifts a rock effect above the caster, throws it at the target, then shakes the
 * target, applies damage and signals completion once.
 */
using UnityEngine;

public class RockThrowAbility : Ability
{
    [SerializeField]
    GameObject rockEffect;

    [SerializeField]
    float liftHeight = 32f;

    public override void Initialise()
    {

    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        var rock = Instantiate(rockEffect, caster.transform.position, Quaternion.identity);

        // These shakes run alongside the lift; nothing waits for them.
        caster.Animate.Shake(0.2f, 0.1f, 0.5f);
        rock.GetComponent<Animate>().Shake(0.25f, 0.5f, 0.5f);

        // The lift point is liftHeight units along the caster's up axis, 32 by default.
        rock.GetComponent<Animate>().MoveTo(caster.transform.position + caster.transform.up * liftHeight, 1.5f, () =>
        {
            // Flies to the target's position as read now, so later target movement is not
            // followed.
            rock.GetComponent<Animate>().MoveFromTo(rock.transform.position, target.transform.position, 4f, () =>
            {
                Destroy(rock);
                target.Animate.Shake(0.25f, 0.5f, 0.5f, () =>
                {
                    var damage = caster.Data.attack * 2 - target.Data.defense;
                    damage = CalculateDamage(damage, target);
                    target.Damage(damage);

                    if (OnComplete != null)
                    {
                        OnComplete();
                        OnComplete = null;
                    }
                });
            });
        });
    }
}
