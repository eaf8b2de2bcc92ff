/*
 * Plays the World scene from a chosen profile and checks walking, cursor locking, party cards,
 * portraits, the pause menu, the inventory and the minimap through Play's commands and screen
 * text. Each movement step sets an axis, waits, then sets it back to 0 before positions are read.
 * PlayerPosition looks up the PlayerInputKeyboard in the loaded scene, so it only works after
 * Play.World.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    private static Vector3 PlayerPosition => Play.Get<PlayerInputKeyboard>().transform.position;

    [Fact]
    public void ChoosingAProfileLoadsTheWorldAndKeepsTheProfile()
    {
        var play = Play.World();

        Assert.Equal("Ash", Play.Get<PersistentData>().CurrentProfile.name);
        var screen = play.Screen;
        Assert.Contains("Player at", screen);
        Assert.DoesNotContain("ProfileRow", screen);
        Assert.DoesNotContain("NewProfile", screen);
    }

    [Fact]
    public void PlayerWalksJumpsAndTurnsOnlyWhileTheCursorIsLocked()
    {
        var play = Play.World();
        play.Run("axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.InRange(PlayerPosition.z, 5.5f, 6.5f);

        // Mouse X 45 turns the player, so a second of forward walking now ends near x 6 instead of
        // z 6.
        play.Run("axis Mouse X 45", "axis Mouse X 0", "axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.InRange(PlayerPosition.x, 5.5f, 6.5f);
        // The camera sits 6 behind along -x and 3 above, so it has followed the turn.
        Assert.Equal(new Vector3(-6, 3, 0), play.Find<Camera>("Camera").transform.position - PlayerPosition);

        play.Run("button Jump 1", "button Jump 0", "wait 0.2");
        Assert.True(PlayerPosition.y > 0.5f);
        // Two more seconds are enough to land back at exactly y 0.
        play.Run("wait 2");
        Assert.Equal(0, PlayerPosition.y);

        var before = PlayerPosition;
        // Escape unlocks the cursor, and while it is unlocked sideways input leaves the player
        // where it was.
        play.Run("key Escape", "axis Horizontal 1", "wait 0.5");
        Assert.Equal(before, PlayerPosition);
    }

    [Fact]
    public void EscapeFreesTheCursorAndOnlyAClickOnTheWorldLocksIt()
    {
        var play = Play.World();
        // Carriage returns are stripped so the check does not depend on the platform's line
        // ending.
        Assert.EndsWith("cursor: Locked\n", play.Screen.Replace("\r", ""));

        play.Run("key Escape");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        play.Run("click Menu");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        play.Run("click");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void PartyCardsOpenWithIAndACardMakesItsMinionTheMainOne()
    {
        var play = Play.World();
        play.Run("key I");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Contains("MinionCard(Clone)", play.Screen);

        play.Run("click Pebble");
        Assert.Equal(1, Play.Get<Trainer>().mainMinionIndex);
        play.Run("key S");
        Assert.DoesNotContain("MinionCard(Clone)", play.Screen);

        play.Run("key I", "click Close");
        Assert.DoesNotContain("MinionCard(Clone)", play.Screen);
    }

    [Fact]
    public void PortraitsShowHealthAndExperienceFillSixSlotsAndFadeTheirStatsOnClick()
    {
        var play = Play.World();
        Play.Get<Trainer>().Minions[0].health = 15;
        Play.Get<Trainer>().Minions[0].experience = 1;
        play.Run("wait 0.05");
        var screen = play.Screen;

        // 15 of 30 health gives 0.50; 1 experience of the level-1 bar of 4 gives 0.25.
        Assert.Contains("HealthBar [image bar, x-scale 0.50]", screen);
        Assert.Contains("XpBar [image bar, x-scale 0.25]", screen);
        Assert.Contains("HealthText \"15/30\"", screen);
        // Two party minions take two of the six slots, leaving four empty.
        Assert.Equal(4, Regex.Matches(screen, "EmptySlot").Count);

        var stats = play.Find<Text>("AttackText");
        // The first click shows the stats fully within 0.5 s; a second click fades them to 0
        // within 0.5 s, part way at 0.25 s.
        play.Run("click Emberling", "wait 0.5");
        Assert.Equal(1, stats.alpha);
        play.Run("click Emberling", "wait 0.25");
        Assert.InRange(stats.alpha, 0.1f, 0.9f);
        play.Run("wait 0.25");
        Assert.Equal(0, stats.alpha);
    }

    [Fact]
    public void DraggingAPortraitMovesItToThePlaceUnderThePointer()
    {
        var play = Play.World();
        play.Run("drag Pebble 50");

        var screen = play.Screen;
        // Pebble started after Emberling in the party, so its name coming first shows that the
        // drag reordered them.
        Assert.True(screen.IndexOf("\"Pebble\"") < screen.IndexOf("\"Emberling\""));
    }

    [Fact]
    public void PauseMenuOpensAndClosesAndEachButtonTogglesItsPanelWithAFade()
    {
        var play = Play.World();
        // Panel buttons ignore clicks until the pause menu is open.
        Assert.Contains("Inventory does not take clicks", play.Run("click Inventory"));
        play.Run("click Menu", "wait 0.5");
        Assert.Contains("PauseMenu [alpha 0.60]", play.Screen);
        play.Run("wait 0.5");

        foreach (var (button, panel) in new[] { ("Inventory", "InventoryPanel"), ("Collection", "CollectionPanel"), ("Save", "SavePanel"), ("Load", "LoadPanel"), ("Stats", "StatsPanel") })
        {
            play.Run("click " + button, "wait 1");
            Assert.Contains(panel + " [alpha 1.00]", play.Screen);
            play.Run("click " + button, "wait 1");
            Assert.Contains(panel + " [alpha 0.00]", play.Screen);
        }

        // Closing halfway through the fade in fades back out.
        play.Run("click Inventory", "wait 0.5", "click Inventory", "wait 1");
        Assert.Contains("InventoryPanel [alpha 0.00]", play.Screen);

        play.Run("click Menu", "wait 1");
        Assert.Contains("PauseMenu [alpha 0.00]", play.Screen);
        Assert.Contains("Save does not take clicks", play.Run("click Save"));
    }

    [Fact]
    public void InventoryListsItsItemsAndEmptySlotsUpToItsMaxCount()
    {
        var play = Play.World();
        play.Run("click Menu", "click Inventory");
        // The screen is cut between the two panel names so only the inventory's rows are counted.
        var inventory = play.Screen.Split("InventoryPanel")[1].Split("CollectionPanel")[0];

        Assert.Contains("ItemName \"Potion\"", inventory);
        Assert.Contains("ItemCount \"X3\"", inventory);
        Assert.Contains("ItemName \"Capture Ball\"", inventory);
        Assert.Contains("ItemCount \"X5\"", inventory);
        // Two item rows plus five empty slots make seven in all.
        Assert.Equal(5, Regex.Matches(inventory, "EmptySlot").Count);
    }

    [Fact]
    public void MinimapCameraDrawsIntoTheRawImagesTexture()
    {
        var play = Play.World();
        Assert.Contains("MinimapImage [texture 512x384]", play.Screen);
        // The same texture object, so what the minimap camera renders is what the image shows.
        Assert.Same(play.Find<RawImage>("MinimapImage").texture, play.Find<Camera>("MinimapCamera").targetTexture);
    }
}
