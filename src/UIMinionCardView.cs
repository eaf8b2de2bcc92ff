/*
 * One minion card. It shows the minion's sprite with its aspect ratio kept, and its name. On a
 * pointer click it reports its list index and itself through OnClicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIMinionCardView : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image minionImage;
    [SerializeField] private Text minionNameText;
    private int index;
    public Action<int, UIMinionCardView> OnClicked;

    public void FromData(MinionData data, int index)
    {
        minionImage.preserveAspect = true;
        minionImage.sprite = data.Sprite;
        minionNameText.text = data.minionName;
        this.index = index;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Passing the card itself lets the list reorder it without searching for it.
        OnClicked?.Invoke(index,this);
    }
}
