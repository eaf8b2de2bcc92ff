using System;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Responsible for funnelling combat events from player based on button clicks etc.
/// </summary>
public class PlayerCombatant : ICombatant
{
    public event Action<bool> OnRun;
    public event Action<int> OnSwap;
    public event Action<int> OnAttack;
    public event Action OnCapture;

    private Trainer player;
    private PlayerCombatControls controls;

    /// <summary>
    /// The index of the minion being used in combat as pulled from the player's card list.
    /// </summary>
    private int currentIndex = 0;

    /// <summary>
    /// Indexes to be awared with experience at the end of combat.
    /// </summary>
    private List<int> experienceIndices = new List<int>();

    /// <summary>
    /// Setup the player combatant.
    /// </summary>
    /// <param name="playerCombatControls">Player combat control panel to carry out player input, and display options.</param>
    public PlayerCombatant(Trainer player, PlayerCombatControls controls, int currentIndex = 0)
    {
        this.player = player;
        this.controls = controls;
        this.currentIndex = currentIndex;

        experienceIndices.Clear();
    }

    /// <summary>
    /// The player side is never capturable.
    /// </summary>
    public bool CanCapture { get { return false; } }

    public void ClearEvents()
    {
        OnRun = null;
        OnSwap = null;
        OnAttack = null;
        OnCapture = null;
    }

    /// <summary>
    /// Returns current minion index.
    /// </summary>
    /// <returns></returns>
    public int GetCurrentMinionIndex()
    {
        return currentIndex;
    }

    /// <summary>
    /// Moves to next minion index.
    /// </summary>
    public void MoveNextIndex()
    {
        currentIndex++;
    }

    public void SetCurrentIndex(int index)
    {
        currentIndex = index;
    }

    /// <summary>
    /// Returns minion at the specified index.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public MinionData GetMinionData(int index)
    {
        return player.Minions[index];
    }

    /// <summary>
    /// Returns list of avatar's minions.
    /// </summary>
    /// <returns></returns>
    public List<MinionData> Minions()
    {
        return player.Minions;
    }

    /// <summary>
    /// True once the index has passed the end of the list.
    /// </summary>
    public bool HasNext()
    {
        return currentIndex >= player.Minions.Count;
    }

    public void CaptureMinion(MinionData data)
    {
        player.CaptureMinion(data);
    }

    /// <summary>
    /// Tells player combatant it's its turn, sets up all listeners.
    /// </summary>
    public void DoTurn()
    {
        // Clearing first stops listeners from building up across turns, which would make one click
        // fire an action several times.
        controls.UnlistenAll();
        controls.SetInteractable();
        controls.ListenAll(AttackClicked, CaptureClicked, RunClicked, SwapClicked);
    }

    private void AttackClicked()
    {
        controls.abilityListView.Show(GetMinionData(GetCurrentMinionIndex()), controls.abilityDataService);
        // Selection is assigned rather than added, so only the latest handler stays.
        controls.abilityListView.OnAbilitySelected = AttackSelected;
    }

    private void AttackSelected(int selectedAbilityIndex)
    {
        controls.abilityListView.Hide();

        controls.SetInteractable(false);
        // Every attack records the current index, so a minion that attacks several times is listed
        // several times.
        experienceIndices.Add(currentIndex);

        if (OnAttack != null)
        {
            OnAttack(selectedAbilityIndex);
        }

        // Listeners are removed only after the attack event is raised.
        controls.UnlistenAll();
    }

    private void CaptureClicked()
    {
        controls.SetInteractable(false);

        if (OnCapture != null)
        {
            OnCapture();
        }

        controls.UnlistenAll();
    }

    private void RunClicked()
    {
        controls.SetInteractable(false);
        controls.UnlistenAll();

        if (OnRun != null)
        {
            // Range(1, 3) returns 1 or 2, so the flag is true half the time.
            OnRun(UnityEngine.Random.Range(1, 3) == 2);
        }
    }

    private void SwapClicked()
    {
        controls.cardListView.Show(player.Minions, true);
        controls.cardListView.OnMinionSelected = OnMinionSwapped;
    }

    private void OnMinionSwapped(int minionSwapIndex, UIMinionCardView cardView)
    {
        // Picking the minion already out does nothing, so the controls stay usable.
        if (minionSwapIndex == currentIndex)
        {
            return;
        }

        controls.cardListView.Hide();
        controls.SetInteractable(false);

        if (OnSwap != null)
        {
            OnSwap(minionSwapIndex);
        }

        controls.UnlistenAll();
    }

    public void Finish()
    {
        controls.UnlistenAll();

        // Each entry gives 2 experience and an evolve check, so duplicate entries award more.
        foreach (var index in experienceIndices)
        {
            player.Minions[index].AddExperience(2);
            player.Minions[index].Evolve(controls.minionDataService.Database);
        }

        experienceIndices.Clear();
    }

    public void Continue(Action<MinionData> newMinionData)
    {
        // The first minion still alive in list order takes over, and its index becomes current.
        var minions = player.Minions.Where(s => s.health > 0)
                            .ToList();

        if (minions.Count > 0)
        {
            currentIndex = player.Minions.IndexOf(minions[0]);
            newMinionData(minions[0]);
        }
        else
        {
            // Null tells the controller that no minion is left and combat ends.
            newMinionData(null);
        }
    }
}
