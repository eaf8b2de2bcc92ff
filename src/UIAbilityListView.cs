/*
 * Lists a minion's learned abilities as buttons and passes the clicked button's index on through
 * OnAbilitySelected. Show activates the panel and adds one view per ability, numbered in learned
 * order, with the ability's name looked up in the AbilityDataService. Hide deactivates the panel
 * and destroys the views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAbilityListView : MonoBehaviour
{
    [SerializeField] private UIAbilityView abilityViewPrefab;
    [SerializeField] private Transform abilityViewParent;
    private List<UIAbilityView> abilityViews = new List<UIAbilityView>();

    public Action<int> OnAbilitySelected;

    /// <summary>
    /// Views are removed only by Hide, so each Show should follow a Hide; otherwise the abilities
    /// are listed again beside the old ones.
    /// </summary>
    public void Show(MinionData minionData, AbilityDataService abilityDataService)
    {
        gameObject.SetActive(true);
        int index = 0;
        foreach (var ability in minionData.learnedAbilities)
        {
            UIAbilityView view = Instantiate(abilityViewPrefab, abilityViewParent, false);
            view.OnAbilitySelected += AbilitySelected;

            view.FromData(minionData, index, abilityDataService.GetAbility(ability).name);
            abilityViews.Add(view);


            index++;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        foreach (var view in abilityViews)
        {
            Destroy(view.gameObject);
        }
        abilityViews.Clear();
    }

    /// <summary>
    /// The index is the ability's position in learnedAbilities.
    /// </summary>
    private void AbilitySelected(int index)
    {
        OnAbilitySelected?.Invoke(index);
    }
}
