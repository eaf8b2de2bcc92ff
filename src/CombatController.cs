using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Dictionary = Using this to describe multipliers in relative strengths of combat, primary being major bonus, secondary being minor.
/// </summary>
public static class CombatMultipliers
{
    /// <summary>
    /// Each attacking type maps to the one type it beats. Types with None beat nothing, and
    /// indexing a type missing from the table throws.
    /// </summary>
    public static Dictionary<Types, Types> strengthDictionary;

    static CombatMultipliers()
    {
        strengthDictionary = new Dictionary<Types, Types>()
        {
            {Types.Fire, Types.Grass},
            {Types.Water, Types.Fire},
            {Types.Grass, Types.Rock},
            {Types.Poison, Types.None},
            {Types.Ghost, Types.None},
            {Types.Rock, Types.Normal},
            {Types.Electricity, Types.Water},
            {Types.Normal, Types.None},
            {Types.Psychic, Types.Water},
        };
    }
}

public class CombatController : MonoBehaviour
{
    /// <summary>
    /// Event to tell subscribers when combat ends.
    /// </summary>
    public Action OnCombatEnd;

    [SerializeField]
    Minion leftMinion;

    [SerializeField]
    Minion rightMinion;

    [SerializeField]
    PlayerCombatControls playerCombatControls;

    [SerializeField]
    GameObject combatGO;

    [SerializeField]
    UIMinionNameplate leftNameplate;

    [SerializeField]
    UIMinionNameplate rightNameplate;

    [SerializeField]
    DialogueController combatDialogue;

    /// <summary>
    /// ICombatant references to player and AI. Assigned in InitialiseCombat.
    /// </summary>
    private ICombatant leftCombatant;
    private ICombatant rightCombatant;

    /// <summary>
    /// Current combatant uses a reference to either player or AI so that actions can be funnelled accordingly.
    /// </summary>
    private ICombatant currentCombatant;

    /// <summary>
    /// Public accessor to player combat control panel.
    /// </summary>
    public PlayerCombatControls PlayerCombatControls
    {
        get { return playerCombatControls; }
    }

    /// <summary>
    /// Set up combat.
    /// </summary>
    /// <param name="leftCombatant">ICombatant to run as left eg. player.</param>
    /// <param name="rightCombatant">ICombatant to run as right eg. AI.</param>
    public void InitialiseCombat(ICombatant leftCombatant, ICombatant rightCombatant)
    {
        // Both combatants must be non-null; they are dereferenced here.
        Debug.LogFormat("Initialising combat with automatic selection. Left Combatant: {0}. Right Combatant: {1}", leftCombatant.ToString(), rightCombatant.ToString());

        //assign the left and right avtars from the avatar assignment function. No limitations are put
        //on who should start combat at this stage.
        this.leftCombatant = leftCombatant;
        this.rightCombatant = rightCombatant;

        //Setup the left and right minions. By default, they should wait till combat is over to
        //upload any experience gained in this combat instance.
        //Each avatar contains a list of minions and an index of which minion is currently being
        //used. This index is passed to the minion view and used to get the minion from the
        //avatar.
        leftMinion.SetFrom(leftCombatant.GetMinionData(leftCombatant.GetCurrentMinionIndex()), true);
        rightMinion.SetFrom(rightCombatant.GetMinionData(rightCombatant.GetCurrentMinionIndex()), true);

        //When combat starts (first each minion is started in the minion view), update both nameplate ui
        //objects in the combat ui to reflect the player and AI minions on screen.
        leftNameplate.Initialise(
            leftMinion.Data.minionName,
            leftMinion.Data.level,
            Mathf.InverseLerp(0, leftMinion.Data.maxHealth, leftMinion.Data.health)
        );

        rightNameplate.Initialise(
            rightMinion.Data.minionName,
            rightMinion.Data.level,
            Mathf.InverseLerp(0, rightMinion.Data.maxHealth, rightMinion.Data.health)
        );

        //Activate the combat ui so the player can select ability to execute on minion.
        combatGO.SetActive(true);

        // Both lists start hidden so that only the action buttons show until the player picks one.
        PlayerCombatControls.abilityListView.Hide();
        PlayerCombatControls.cardListView.Hide();

        //Just select at random for now
        currentCombatant = SelectInitialCombatant();
        ListenToCombatantEvents(currentCombatant);
        // The cursor is freed for UI clicks during combat and locked again in EndCombat.
        Cursor.lockState = CursorLockMode.None;
    }

    private ICombatant SelectInitialCombatant()
    {
        return UnityEngine.Random.Range(0, 2) == 0 ? leftCombatant : rightCombatant;
    }

    private void ListenToCombatantEvents(ICombatant combatant)
    {
        // Only the combatant whose turn it is has handlers attached, so input from the other side
        // is ignored.
        combatant.OnAttack += HandleCombatantAttack;
        combatant.OnSwap += HandleCombatantSwap;
        combatant.OnRun += HandleCombatantRun;
        combatant.OnCapture += HandleCombatantCapture;
        // Calls DoTurn on the current combatant, not on the argument; callers always pass the
        // current one.
        currentCombatant.DoTurn();
    }

    private void EndCombat()
    {
        Debug.Log("Ending combat.");

        // Subscribers run before the combatants finish, so experience has not yet been awarded
        // when they see the end.
        if (OnCombatEnd != null)
        {
            OnCombatEnd();
        }

        playerCombatControls.cardListView.gameObject.SetActive(true);
        playerCombatControls.abilityListView.gameObject.SetActive(true);

        // Finish is where the player side awards experience and evolves minions.
        leftCombatant.Finish();
        rightCombatant.Finish();

        combatGO.SetActive(false);
        Cursor.lockState = CursorLockMode.Locked;
    }

    /// <summary>
    /// Switches current combatant back and forth from left and right combatants.
    /// </summary>
    private void SwapCurrentCombatant()
    {
        Debug.Log("Turn ended, changing combatant.");

        // Handlers must be removed before switching, or the finished side would still trigger
        // turns.
        currentCombatant.OnAttack -= HandleCombatantAttack;
        currentCombatant.OnSwap -= HandleCombatantSwap;
        currentCombatant.OnRun -= HandleCombatantRun;
        currentCombatant.OnCapture -= HandleCombatantCapture;

        currentCombatant = GetOtherCombatant();

        // A fainted minion on the incoming side must be replaced before its turn; if no
        // replacement exists, combat ends.
        if (GetCurrentMinion().Data.health > 0)
        {
            ListenToCombatantEvents(currentCombatant);
        }
        else
        {
            currentCombatant.Continue((newMinionData) =>
            {
                if (newMinionData != null)
                {
                    GetCurrentMinion().SetFrom(newMinionData, true);
                    ListenToCombatantEvents(currentCombatant);
                }
                else
                {
                    EndCombat();
                }
            });
        }
    }

    private bool IsLeft()
    {
        return currentCombatant == leftCombatant;
    }

    /// <summary>
    /// Returns current minion based on combatant index.
    /// </summary>
    /// <returns>Minion corresponding to current combatant.</returns>
    private Minion GetCurrentMinion()
    {
        return currentCombatant == leftCombatant ? leftMinion : rightMinion;
    }

    /// <summary>
    /// Gets other combatant's minion.
    /// </summary>
    /// <returns>Minion corresponding to other combatant.</returns>
    private Minion GetOtherMinion()
    {
        return currentCombatant != leftCombatant ? leftMinion : rightMinion;
    }

    /// <summary>
    /// Gets other combatant.
    /// </summary>
    /// <returns></returns>
    private ICombatant GetOtherCombatant()
    {
        return currentCombatant != leftCombatant ? leftCombatant : rightCombatant;
    }

    /// <summary>
    /// Execution of capture logic for combatants.
    /// </summary>
    private void HandleCombatantCapture()
    {
        Debug.Log(string.Format("Combatant: {0} is attempting to capture: {1}", currentCombatant.ToString(), GetOtherMinion().ToString()));

        Minion otherMinion = GetOtherMinion();

        // Capture succeeds only below half health, e.g. under 50 of 100. It ends combat at once
        // and never checks CanCapture.
        if (otherMinion.Data.health < otherMinion.Data.maxHealth * 0.5f)
        {
            currentCombatant.CaptureMinion(otherMinion.Data);
            EndCombat();
        }
        else
        {
            SwapCurrentCombatant();
        }
    }

    /// <summary>
    /// Execution of attack logic for combatants.
    /// </summary>
    /// <param name="abilityIndex">Index of the ability to be carried out.</param>
    private void HandleCombatantAttack(int abilityIndex)
    {
        Debug.Log(string.Format("Minion: {0} is attacking with ability index: {1}", GetCurrentMinion().ToString(), abilityIndex));

        // With no abilities the turn is skipped rather than failing on the lookup below.
        if (GetCurrentMinion().Data.abilities.Count == 0)
        {
            Debug.LogError(string.Format("{0} doesn't have any abilities. Please update the data. Combat will continue.", GetCurrentMinion().name));
            SwapCurrentCombatant();
            return;
        }

        // The ability index selects from the learned ability ids, which are then looked up in the
        // database.
        AbilityData ability = playerCombatControls.abilityDataService.GetAbility(GetCurrentMinion().Data.learnedAbilities[abilityIndex]);

        // Runs on the prefab asset itself rather than an instance; the callback hands on the turn
        // once the animation and damage finish.
        ability.abilityPrefab.Execute(
            GetCurrentMinion(),
            GetOtherMinion(),
            () =>
            {
                // Both nameplates are refreshed because either side's health may have changed.
                leftNameplate.Initialise(
                    leftMinion.Data.minionName,
                    leftMinion.Data.level,
                    Mathf.InverseLerp(0, leftMinion.Data.maxHealth, leftMinion.Data.health)
                );

                rightNameplate.Initialise(
                    rightMinion.Data.minionName,
                    rightMinion.Data.level,
                    Mathf.InverseLerp(0, rightMinion.Data.maxHealth, rightMinion.Data.health)
                );

                SwapCurrentCombatant();
            });
    }

    private void HandleCombatantRun(bool obj)
    {
        // Range(0, 7) yields 0 to 6, so 3 of 7 tries escape, about 43 percent. The bool argument
        // is ignored.
        if (UnityEngine.Random.Range(0, 7) < 3)
        {
            EndCombat();
        }
        else
        {
            SwapCurrentCombatant();
        }
    }

    private void HandleCombatantSwap(int index)
    {
        // Picking the active minion does nothing, so the turn is not used and the controls stay as
        // they are.
        if (currentCombatant.GetCurrentMinionIndex() == index)
        {
            return;
        }

        // Health is written back to the stored data before the index changes, so the previous
        // minion keeps its damage.
        currentCombatant.GetMinionData(currentCombatant.GetCurrentMinionIndex()).health = GetCurrentMinion().Data.health;
        currentCombatant.SetCurrentIndex(index);
        GetCurrentMinion().SetFrom(currentCombatant.GetMinionData(currentCombatant.GetCurrentMinionIndex()), false);
        // Swapping uses up the turn.
        SwapCurrentCombatant();
    }
}
