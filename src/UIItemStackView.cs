/*
 * Displays one item stack's name and sprite, and its count prefixed with an X, so a stack of 3
 * reads X3.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemStackView : MonoBehaviour, IUIBaseView<ItemStackModel>
{
    [SerializeField] private Text itemName;
    [SerializeField] private Image itemImage;
    [SerializeField] private Text itemCount;
    public void Initialise(ItemStackModel model)
    {
        itemName.text = model.name;
        itemCount.text = "X" + model.count;
        itemImage.sprite = model.sprite;
    }
}
