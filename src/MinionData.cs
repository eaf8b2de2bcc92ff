using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MinionData
{
    public string minionName;
    public int level;
    public int experience;
    public int maxExperience;
    public int health;
    public int maxHealth;
    public int attack;
    public int defense;

    public MinionTypes types;

    /// <summary>
    /// Ids into the AbilityDatabase; battles pick from learnedAbilities.
    /// </summary>
    public List<int> abilities;
    public List<int> learnedAbilities;

    /// <summary>
    /// 0 means the minion never evolves; evolutionId is the index of its evolved form in the
    /// MinionDatabase.
    /// </summary>
    public int evolveLevel;
    public int evolutionId;

    [SerializeField]
    private Sprite sprite;

    public Sprite Sprite
    {
        get { return sprite; }
    }

    public MinionData(MinionData minionData)
    {
        this.minionName = minionData.minionName;
        this.level = minionData.level;
        this.experience = minionData.experience;
        this.maxExperience = minionData.maxExperience;
        this.health = minionData.health;
        this.maxHealth = minionData.maxHealth;
        this.attack = minionData.attack;
        this.defense = minionData.defense;
        this.types = minionData.types;
        this.abilities = new List<int>(minionData.abilities);
        this.learnedAbilities = new List<int>(minionData.learnedAbilities);
        this.evolveLevel = minionData.evolveLevel;
        this.evolutionId = minionData.evolutionId;
        this.sprite = minionData.sprite;
    }

    public void AddExperience(int amount)
    {
        experience += amount;
        // The rest carries over, so one large award can raise several levels.
        while (maxExperience > 0 && experience >= maxExperience)
        {
            experience -= maxExperience;
            level++;
        }
    }

    /// <summary>
    /// Takes the evolved form's name, picture, types, stats and abilities, keeping this minion's
    /// level, experience, health and learned abilities.
    /// </summary>
    public void Evolve(MinionDatabase database)
    {
        if (evolveLevel <= 0 || level < evolveLevel)
        {
            return;
        }

        MinionData evolved = database.GetMinion(evolutionId);
        minionName = evolved.minionName;
        sprite = evolved.sprite;
        types = evolved.types;
        attack = evolved.attack;
        defense = evolved.defense;
        maxHealth = evolved.maxHealth;
        abilities = evolved.abilities;
        evolveLevel = evolved.evolveLevel;
        evolutionId = evolved.evolutionId;
    }
}
