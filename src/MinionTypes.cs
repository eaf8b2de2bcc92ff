/// <summary>
/// A minion's primary and secondary types, read by CalculateDamage for type bonuses.
/// </summary>
[System.Serializable]
public class MinionTypes
{
    public Types primary;
    public Types secondary;
}
