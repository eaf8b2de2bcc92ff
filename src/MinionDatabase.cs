using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu()]
public class MinionDatabase : ScriptableObject
{
    [SerializeField]
    private List<MinionData> minions = new List<MinionData>();

    public MinionData GetMinion(int id)
    {
        if (id >= minions.Count || id < 0)
        {
            return null;
        }

        // Hands out a copy so battles and the party never alter the asset's own entry.
        return new MinionData(minions[id]);
    }
}
