/// <summary>
/// Ten values numbered 0 to 9 by order, so None is 9.
/// </summary>
public enum Types
{
    Fire,
    Water,
    Grass,
    Poison,
    Ghost,
    Rock,
    Electricity,
    Normal,
    Psychic,
    None
}
