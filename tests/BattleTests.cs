/*
 * Plays battles in the World scene through Play's text commands and checks the screen text, the
 * Trainer's party data and Cursor.lockState. Battle sets the random seed before it starts an
 * encounter with the wild minion at a given database index, so turn order and run rolls repeat
 * from run to run. Party and Minions look up objects in the scene, so they only work once a Play
 * has entered the World.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Battles in the World scene. Seed 1: the player moves first and a run fails; seed 5: the player
/// moves first and a run escapes; seed 0: the wild minion moves first.
/// </summary>
public class BattleTests
{
    private static Play Battle(int wildMinion, int seed = 1)
    {
        var play = Play.World();
        play.Run("seed " + seed, "encounter " + wildMinion);
        return play;
    }

    private static MinionData Party(int index) => Play.Get<Trainer>().Minions[index];

    private static MinionDatabase Minions => Play.Get<MinionDataService>().Database;

    [Fact]
    public void BattleOpensWithBothNameplatesOnlyTheActionsAndAFreeCursor()
    {
        var play = Battle(2);
        play.Run("encounter 3");
        var screen = play.Screen;

        Assert.Contains("Name \"Emberling\"", screen);
        Assert.Contains("Name \"Sprout\"", screen);
        Assert.DoesNotContain("Zap", screen);
        Assert.Contains("Level \"1\"", screen);
        Assert.Contains("Health [image bar, x-scale 1.00]", screen);
        Assert.Contains("Attack \"Attack\" [button]", screen);
        Assert.DoesNotContain("Abilities", screen);
        Assert.DoesNotContain("BattleCards", screen);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        // With seed 0 the wild minion moves first, so after two seconds with no input Emberling
        // has already dropped below its 30.
        Battle(2, seed: 0).Run("wait 2");
        Assert.True(Party(0).health < 30);
    }

    [Fact]
    public void AttackListsTheLearnedAbilitiesThenHitsAndTheWildMinionAnswers()
    {
        var play = Battle(4);
        play.Run("click Attack");
        var screen = play.Screen;
        Assert.Contains("AbilityButton(Clone) \"Ember\"", screen);
        Assert.Contains("AbilityButton(Clone) \"Scratch\"", screen);

        play.Run("click Ember", "wait 5");

        // Ember: 2 x 8 - 3 = 13, half again against Puddle's secondary Grass; Tackle back: 6 - 3 = 3, half again against None.
        Assert.Equal(32 - 19, play.Find<Minion>("Puddle").Data.health);
        Assert.Equal(30 - 5, Party(0).health);
        // Puddle's bar: 13 of 32 health is 0.406, printed as 0.41.
        Assert.Contains("Health [image bar, x-scale 0.41]", play.Screen);
        Assert.True(play.Find<Button>("Attack").interactable);
    }

    /// <summary>
    /// Columns: ability id, caster index and target index in the minion database, then the expected
    /// damage.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 2, 39)]
    [InlineData(1, 1, 1, 15)]
    [InlineData(2, 0, 2, 7)]
    [InlineData(3, 3, 4, 12)]
    [InlineData(4, 1, 3, 7)]
    public void EachAbilityPlaysThenDealsItsDamageAgainstATypeItIsStrongAgainst(int ability, int caster, int target, int damage)
    {
        var play = Play.World();
        var left = play.Find<Minion>("LeftMinion");
        var right = play.Find<Minion>("RightMinion");
        left.SetFrom(Minions.GetMinion(caster), true);
        right.SetFrom(Minions.GetMinion(target), true);
        // Raised to 100 so no hit in the table can faint the target before the damage is read.
        right.Data.health = 100;
        int finished = 0;

        // The ability runs outside any battle; the callback counter checks that it reports
        // completion exactly once.
        Play.Get<AbilityDataService>().GetAbility(ability).abilityPrefab.Execute(left, right, () => finished++);
        play.Run("wait 4");

        Assert.Equal(100 - damage, right.Data.health);
        Assert.Equal(1, finished);
        // (-2, 0, 6) is the left spot seen in the swap test, so the caster must finish back where
        // it started.
        Assert.Equal(new Vector3(-2, 0, 6), left.transform.position);
        Assert.DoesNotContain("effect", play.Screen);
    }

    [Fact]
    public void SwapBringsOutAnotherMinionAndUsesTheTurnButTheOneAlreadyOutDoesNothing()
    {
        var play = Battle(4);
        // The first card is Emberling, already out, so this swap keeps it, costs no turn and lets
        // the wild minion do nothing.
        play.Run("click Swap", "click MinionCard(Clone)", "wait 2");
        Assert.Equal("Emberling", Play.Get<Minion>().Data.minionName);
        Assert.Equal(30, Party(0).health);
        Assert.True(play.Find<Button>("Attack").interactable);

        // The second card is Pebble; this swap does use the turn, and the wild minion's hit takes
        // 2 of Pebble's 36 health.
        play.Run("click MinionCard(Clone)#2", "wait 2");
        Assert.Equal("Pebble", Play.Get<Minion>().Data.minionName);
        Assert.Equal(36 - 2, Party(1).health);
        Assert.DoesNotContain("MinionCard", play.Screen);

        // The same swap by a combatant on the right side.
        play = Play.World();
        play.Run("seed 0");
        Play.Get<CombatController>().InitialiseCombat(new SingleRandomEncounter(Minions.GetMinion(4)), new PlayerCombatant(Play.Get<Trainer>(), Play.Get<PlayerInputKeyboard>().PlayerCombatControls));
        play.Run("click Swap", "click MinionCard(Clone)#2", "wait 2");
        Assert.Contains("Puddle at (-2.00, 0.00, 6.00)", play.Screen);
        Assert.Contains("Pebble at (2.00, 0.00, 6.00)", play.Screen);
    }

    [Fact]
    public void RunEscapesOnALuckyRollElseTheWildMinionMoves()
    {
        var play = Battle(4, seed: 5);
        play.Run("click Run");
        Assert.DoesNotContain("BattleUI", play.Screen);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        play = Battle(4);
        // A failed run under seed 1 also costs the turn; Puddle's answer takes 5, as in the attack
        // test.
        play.Run("click Run", "wait 2");
        Assert.Contains("BattleUI", play.Screen);
        Assert.Equal(30 - 5, Party(0).health);
    }

    [Fact]
    public void CaptureTakesTheWildMinionOnlyBelowHalfHealth()
    {
        var play = Battle(4);
        var wild = play.Find<Minion>("Puddle").Data;
        // 16 is exactly half of Puddle's 32, which is not below half, so the capture fails and the
        // wild minion hits back.
        wild.health = 16;
        play.Run("click Capture", "wait 2");
        Assert.Equal(2, Play.Get<Trainer>().Minions.Count);
        Assert.Equal(30 - 5, Party(0).health);

        // 15 is under half of 32, so this capture succeeds and the battle closes without a wait.
        wild.health = 15;
        play.Run("click Capture");
        Assert.Same(wild, Party(2));
        var screen = play.Screen;
        Assert.DoesNotContain("BattleUI", screen);
        Assert.Contains("NameText \"Puddle\"", screen);
    }

    [Fact]
    public void AFaintedMinionIsReplacedAndTheBattleEndsWhenNoneIsLeft()
    {
        var play = Play.World();
        Party(0).health = 1;
        Party(1).health = 1;
        play.Run("seed 1", "encounter 5", "click Attack", "click Scratch", "wait 6");
        // Health stops at 0, not below, and Pebble, next in the party, takes Emberling's place.
        Assert.Equal(0, Party(0).health);
        Assert.Equal("Pebble", Play.Get<Minion>().Data.minionName);

        play.Run("click Attack", "click Tackle", "wait 6");
        Assert.Equal(0, Party(1).health);
        Assert.DoesNotContain("BattleUI", play.Screen);
    }

    [Fact]
    public void TheEndAwardsExperienceEvolvesAndLetsTheNextEncounterStartABattle()
    {
        var play = Battle(2);
        play.Run("click Attack", "click Ember", "wait 4");
        Assert.DoesNotContain("BattleUI", play.Screen);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // One win gives 2 experience, short of the level-1 bar of 4, so there is no evolution yet.
        Assert.Equal((2, "Emberling"), (Party(0).experience, Party(0).minionName));

        play.Run("seed 1", "encounter 2", "click Attack", "click Ember", "wait 4");
        // 2 + 2 = 4 fills the bar exactly: level 2 with 0 left over, and Emberling evolves into
        // Blazeon with attack 11.
        Assert.Equal((2, 0, "Blazeon", 11), (Party(0).level, Party(0).experience, Party(0).minionName, Party(0).attack));
        var screen = play.Screen;
        Assert.Contains("NameText \"Blazeon\"", screen);
        Assert.Contains("XpText \"0/4\"", screen);
    }

    [Fact]
    public void NameplatesFaceTheCameraAndFadeWithDistanceFromThePlayer()
    {
        var play = Battle(2);
        var plate = play.Find<UIMinionNameplate>("LeftNameplate");
        var player = Play.Get<Trainer>().transform;

        player.position = plate.transform.position - new Vector3(0, 0, 17.5f);
        play.Run("wait 0.05");
        Assert.Equal(0.5f, plate.GetComponent<CanvasGroup>().alpha, 3);
        Assert.Equal(Camera.main.transform.rotation * Vector3.forward, plate.transform.forward);

        player.position = plate.transform.position - new Vector3(0, 0, 26);
        play.Run("wait 0.05");
        Assert.Equal(0, plate.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void AMinionWithNoAbilitiesSkipsItsTurnWithTheErrorInTheLog()
    {
        var log = new StringWriter();
        var standardError = Console.Error;
        var play = Play.World();
        var wild = Minions.GetMinion(2);
        // GetMinion hands out its own MinionData, as the evolve test in RulesTests shows, so
        // clearing this list changes only this wild minion.
        wild.abilities.Clear();
        try
        {
            // Console.Error is pointed at the log only around the battle start and restored in
            // finally, so a failure cannot leave it redirected.
            Console.SetError(log);
            play.Run("seed 0");
            Play.Get<PlayerInputKeyboard>().Encounter(wild);
        }
        finally
        {
            Console.SetError(standardError);
        }

        Assert.Contains("Sprout doesn't have any abilities", log.ToString());
        // The empty turn is skipped: control returns to the player and Emberling keeps all 30
        // health.
        Assert.True(play.Find<Button>("Attack").interactable);
        Assert.Equal(30, Party(0).health);
    }
}
