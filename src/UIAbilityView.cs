/*
 * One ability button. It shows a name and, when clicked, reports the index it was given.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIAbilityView : MonoBehaviour
{
    [SerializeField] private Text abilityNameText;
    [SerializeField] private Button button;
    private int index;
    public Action<int> OnAbilitySelected;
    public void FromData(MinionData data, int index,string name)
    {
        abilityNameText.text = name;
        // A listener is added on every call, so each view is set up once; UIAbilityListView does
        // this on fresh instances.
        button.onClick.AddListener(AbilitySelected);
        this.index = index;
    }

    public void AbilitySelected()
    {
        OnAbilitySelected?.Invoke(index);
    }
}
