/*
 * Serializable bundle of the four combat buttons, the ability and card list views, and the data
 * services; PlayerCombatant rewires the buttons each turn and reads the services from here.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using System;

[Serializable]
public class PlayerCombatControls
{
    public Button attackButton, swapButton, captureButton, runButton;
    public UIAbilityListView abilityListView;
    public UIMinionCardListView cardListView;

    public AbilityDataService abilityDataService;
    public MinionDataService minionDataService;
    public DialogueController combatDialogue;

    /// <summary>
    /// AddListener stacks, so call UnlistenAll first or one click fires a handler several times;
    /// parameter order differs from the button order.
    /// </summary>
    public void ListenAll(UnityAction attackClicked, UnityAction captureClicked, UnityAction runClicked, UnityAction swapClicked)
    {
        attackButton.onClick.AddListener(attackClicked);
        swapButton.onClick.AddListener(swapClicked);
        captureButton.onClick.AddListener(captureClicked);
        runButton.onClick.AddListener(runClicked);
    }

    public void UnlistenAll()
    {
        // RemoveAllListeners clears only listeners added from script, not persistent ones set in
        // the inspector.
        attackButton.onClick.RemoveAllListeners();
        swapButton.onClick.RemoveAllListeners();
        captureButton.onClick.RemoveAllListeners();
        runButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Defaults to enabling; pass false to lock all four buttons while an action resolves.
    /// </summary>
    public void SetInteractable(bool interactive = true)
    {
        attackButton.interactable = interactive;
        captureButton.interactable = interactive;
        runButton.interactable = interactive;
        swapButton.interactable = interactive;
    }
}
