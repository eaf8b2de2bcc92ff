/// <summary>
/// Serializable ability record; the copy constructor lets lookups hand out a separate instance that
/// still shares the same prefab.
/// </summary>
[System.Serializable]
public class AbilityData
{
    public Ability abilityPrefab;

    public string name;
    public int id;

    public Types type;

    public AbilityData(AbilityData abilityData)
    {
        this.abilityPrefab = abilityData.abilityPrefab;
        this.name = abilityData.name;
        this.id = abilityData.id;
        this.type = abilityData.type;
    }
}
