[System.Serializable]
public class AbilityData
{
    public Ability abilityPrefab;

    public string name;
    public int id;

    public Types type;

    /// <summary>
    /// The copy constructor leaves type at its default, so copies from GetAbility lose the stored
    /// type.
    /// </summary>
    public AbilityData(AbilityData abilityData)
    {
        this.abilityPrefab = abilityData.abilityPrefab;
        this.name = abilityData.name;
        this.id = abilityData.id;
    }
}
