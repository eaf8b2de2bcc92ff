/*
 * Scene component that exposes an assigned AbilityDatabase asset and forwards id lookups to it,
 * which return null for out-of-range ids.
 */
using UnityEngine;

public class AbilityDataService : MonoBehaviour
{
    [SerializeField]
    AbilityDatabase abilityDatabase;

    public AbilityDatabase Database
    {
        get { return abilityDatabase; }
    }

    public AbilityData GetAbility(int id)
    {
        return abilityDatabase.GetAbility(id);
    }
}
