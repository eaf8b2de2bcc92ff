/*
 * Inventory panel that refills its item stack views from currentModelList every time it is shown.
 */
using UnityEngine;

public class UIInventoryViewController : UIBaseEmptyContainerView<UIItemStackView, ItemStackModel>
{
    public override void Show()
    {
        base.Show();
        Initialise(currentModelList);
    }
}
