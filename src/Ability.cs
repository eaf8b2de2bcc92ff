/*
 * Base for abilities; subclasses override Execute and use CalculateDamage for type bonuses.
 */
using UnityEngine;

public class Ability : MonoBehaviour
{
    public AbilityData data;
    public int currentPowerPoints, maximumPowerPoints;

    public virtual void Initialise()
    {

    }

    public virtual void Execute(Minion caster, Minion target, System.Action OnFinished)
    {
        Debug.Log("This is a base class fool");
    }

    /// <summary>
    /// Damage is raised to at least 1 and tripled when the ability type beats the target's primary
    /// type, then gains half again, rounded, for its secondary type; for example, 4 against a
    /// matching primary gives 12.
    /// </summary>
    public int CalculateDamage(int damage, Minion target)
    {
        damage = Mathf.Max(damage, 1);

        if (CombatMultipliers.strengthDictionary[data.type] == target.Data.types.primary)
        {
            damage += damage * 2;
        }

        if (CombatMultipliers.strengthDictionary[data.type] == target.Data.types.secondary)
        {
            damage += Mathf.RoundToInt(damage * 0.5f);
        }

        return damage;
    }
}
