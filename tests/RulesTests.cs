/*
 * Checks rules on single objects with no Play host: type damage, profile saving, experience with
 * evolution and Animate's timed move. Minions parses Data/Minions.json into a new MinionDatabase
 * on each call, and Fighter puts database entry 0, with the types and defense given, on a new
 * Minion as a damage target. Animate advances through PlayerLoop.Frame in 0.05-second steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    private static MinionDatabase Minions()
    {
        var database = ScriptableObject.CreateInstance<MinionDatabase>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine("Data", "Minions.json")), database);
        return database;
    }

    /// <summary>
    /// Defense defaults to 0, so the damage below depends on the value and the target's types
    /// alone.
    /// </summary>
    private static Minion Fighter(MinionTypes types, int defense = 0)
    {
        var minion = new GameObject("Target").AddComponent<Minion>();
        var data = Minions().GetMinion(0);
        data.types = types;
        data.defense = defense;
        minion.SetFrom(data, true);
        return minion;
    }

    [Fact]
    public void DamageIsAtLeastOneThenTripledForPrimaryAndHalfAgainForSecondary()
    {
        var ember = new GameObject("Ember").AddComponent<EmberAbility>();
        ember.data = JsonUtility.FromJson<AbilityData>("{\"name\":\"Ember\",\"type\":0}");

        Assert.Equal(1, ember.CalculateDamage(-5, Fighter(new MinionTypes { primary = Types.Water, secondary = Types.None })));
        Assert.Equal(15, ember.CalculateDamage(5, Fighter(new MinionTypes { primary = Types.Grass, secondary = Types.None })));
        Assert.Equal(7, ember.CalculateDamage(5, Fighter(new MinionTypes { primary = Types.Rock, secondary = Types.Grass })));
        Assert.Equal(23, ember.CalculateDamage(5, Fighter(new MinionTypes { primary = Types.Grass, secondary = Types.Grass })));
    }

    [Fact]
    public void ProfileIsSavedLoadedBackAndDeleted()
    {
        // A fresh temp folder each run, so the first load is empty.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "minion-tests", Guid.NewGuid().ToString("N")));
        var profile = new Profile { id = 7, name = "Ash", worldPosition = new Vector3(1, 2, 3), worldRotation = Quaternion.Euler(0, 90, 0) };
        profile.minionData = new System.Collections.Generic.List<MinionData> { Minions().GetMinion(1) };
        profile.storyData.SetBool("metRival", true);

        Assert.Empty(ProfileLoader.LoadProfiles());
        ProfileLoader.SaveProfile(profile);
        var loaded = ProfileLoader.LoadProfiles().Single();

        Assert.Equal("Ash", loaded.name);
        Assert.Equal(new Vector3(1, 2, 3), loaded.worldPosition);
        // A 90-degree yaw turns forward (0, 0, 1) into (1, 0, 0), so this checks that the rotation
        // survived the round trip.
        Assert.Equal(new Vector3(1, 0, 0), loaded.worldRotation * Vector3.forward);
        Assert.Equal("Pebble", loaded.minionData[0].minionName);
        Assert.Equal(new[] { 1, 4 }, loaded.minionData[0].learnedAbilities);
        Assert.True(loaded.storyData.GetBool("metRival"));
        Assert.False(loaded.storyData.GetBool("beatRival"));

        ProfileLoader.DeleteProfile(loaded);
        Assert.Empty(ProfileLoader.LoadProfiles());
    }

    [Fact]
    public void ExperienceLevelsUpWithTheRestCarriedOverAndEvolveTakesTheNewForm()
    {
        var database = Minions();
        var emberling = database.GetMinion(0);
        emberling.health = 12;
        emberling.learnedAbilities.Add(4);

        // 3 stays under the level-1 bar of 4, so Evolve leaves Emberling as it is.
        emberling.AddExperience(3);
        emberling.Evolve(database);
        Assert.Equal((1, 3, "Emberling"), (emberling.level, emberling.experience, emberling.minionName));

        // 3 + 2 = 5 passes 4: level 2 with 1 carried over, after which Evolve gives Blazeon's
        // attack and max health.
        emberling.AddExperience(2);
        emberling.Evolve(database);
        Assert.Equal((2, 1, "Blazeon", 11, 44), (emberling.level, emberling.experience, emberling.minionName, emberling.attack, emberling.maxHealth));
        // Evolving keeps current health at 12 instead of filling it to 44.
        Assert.Equal((12, 0), (emberling.health, emberling.evolveLevel));
        Assert.Equal(new[] { 0, 2, 4 }, emberling.learnedAbilities);
        // The database entry is untouched, so GetMinion hands out copies.
        Assert.Equal("Emberling", database.GetMinion(0).minionName);
    }

    [Fact]
    public void AnimateMoveReachesItsTargetOverFramesAndCallsBackOnce()
    {
        var animate = new GameObject("Mover").AddComponent<Animate>();
        int calls = 0;
        animate.MoveTo(new Vector3(0, 32, 0), 1.5f, () => calls++);

        // 12 frames of 0.05 s are 0.6 s, 40% of the move; constant speed would give y 12.8, so 20
        // means it runs ahead of that.
        for (int frame = 0; frame < 12; frame++)
        {
            PlayerLoop.Frame(0.05f);
        }
        Assert.Equal(0, calls);
        Assert.InRange(animate.transform.position.y, 20, 31.9f);

        // 1.6 s in all passes the 1.5 s duration, so the move has landed and called back.
        for (int frame = 0; frame < 20; frame++)
        {
            PlayerLoop.Frame(0.05f);
        }
        Assert.Equal(1, calls);
        Assert.Equal(new Vector3(0, 32, 0), animate.transform.position);
    }
}
