/*
 * Shows a minion list as clickable cards, one per minion, numbered by list position, and forwards
 * a click as that index and card through OnMinionSelected. Show can also turn on a close button
 * that calls Hide. Hide deactivates the list, destroys every card and clears the close button's
 * listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMinionCardListView : MonoBehaviour
{
    [SerializeField] private UIMinionCardView minionInventoryView;
    /// <summary>
    /// When set, a clicked card moves to the first child position under its parent. Its index does
    /// not change, so it still refers to the same minion.
    /// </summary>
    [SerializeField] private bool reOrderOnClick;
    [SerializeField] private Button closeOnClick;

    [SerializeField] private Transform parent;

    public Action<int, UIMinionCardView> OnMinionSelected;

    private List<UIMinionCardView> views = new List<UIMinionCardView>();

    public void Show(List<MinionData> minions, bool showCloseButton = true)
    {
        gameObject.SetActive(true);
        int index = 0;
        // Cards from an earlier Show stay until Hide, so showing again without hiding lists every
        // minion a second time.
        foreach (var minion in minions)
        {
            UIMinionCardView view = Instantiate(minionInventoryView, parent, false);
            view.OnClicked += MinionClicked;
            view.FromData(minion,index);
            views.Add(view);
            index++;
        }

        if (showCloseButton)
        {
            closeOnClick.gameObject.SetActive(true);
            // This listener is cleared in Hide, so one Show followed by one Hide leaves no
            // listener behind.
            closeOnClick.onClick.AddListener(Hide);
        }
        else
        {
            // Without the close button, the list can only be closed by a caller invoking Hide.
            closeOnClick.gameObject.SetActive(false);
        }
    }

    private void MinionClicked(int minionIndex,UIMinionCardView cardView)
    {

        if (reOrderOnClick)
        {
            // put it to the front
            cardView.transform.SetAsFirstSibling();
        }
       
        OnMinionSelected?.Invoke(minionIndex,cardView);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        foreach (var view in views)
        {
            Destroy(view.gameObject);
        }
        views.Clear();
        // Runs after the cards are destroyed; RemoveAllListeners also drops the Hide listener this
        // method was called through.
        closeOnClick.onClick.RemoveAllListeners();
    }
}
