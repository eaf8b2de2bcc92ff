/*
 * Groups the Text and Image references that a portrait fills in. The class is serializable so
 * UIPortraitView shows them as one block in the inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UIPortraitViewModel
{
    [SerializeField] public Text levelText;
    [SerializeField] public Text nameText;
    [SerializeField] public Image minionImage;
    [SerializeField] public Image healthBar;
    [SerializeField] public Image xpBar;
    [SerializeField] public Text healthText;
    [SerializeField] public Text xpText;
    [SerializeField] public Text attackText;
    [SerializeField] public Text defenseText;
    [SerializeField] public Image statsPanel;
}
