/*
 * Asset listing abilities by position; GetAbility hands out copies keyed by list position, while
 * enumeration yields the stored entries themselves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[CreateAssetMenu()]
public class AbilityDatabase : ScriptableObject, IEnumerable<AbilityData>
{
    [SerializeField]
    private List<AbilityData> abilities = new List<AbilityData>();

    public AbilityData GetAbility(int id)
    {
        if (id >= abilities.Count || id < 0)
        {
            return null;
        }

        // Writes the index into the stored entry so the copy's id matches its position.
        abilities[id].id = id;

        return new AbilityData(abilities[id]);
    }

    public IEnumerator<AbilityData> GetEnumerator()
    {
        return abilities.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return abilities.GetEnumerator();
    }
}
