using UnityEngine;

/// <summary>
/// A fighter on the battle field, showing the party's or the wild side's own MinionData.
/// </summary>
public class Minion : MonoBehaviour
{
    private MinionData data;

    public MinionData Data
    {
        get { return data; }
    }

    public Animate Animate
    {
        get { return GetComponent<Animate>(); }
    }

    /// <summary>
    /// Keeps the same data object, not a copy, so damage stays on the side's own data.
    /// </summary>
    /// <param name="waitForCombatEnd">Experience is handed on when combat ends.</param>
    public void SetFrom(MinionData data, bool waitForCombatEnd)
    {
        this.data = data;
        name = data.minionName;
    }

    public void Damage(int amount)
    {
        data.health = Mathf.Max(data.health - amount, 0);
    }
}
