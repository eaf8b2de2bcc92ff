/*
 * Adds a listener to a button in Start, so each click calls Toggle on the menu selection
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenuButtonViewController : MonoBehaviour
{
    [SerializeField] private Button button;
    [SerializeField] private UIMenuSelectionViewController menuSelectionViewController;

    private void Start()
    {
        button.onClick.AddListener(OnToggleMenu);
    }

    private void OnToggleMenu()
    {
        menuSelectionViewController.Toggle();
    }
}
