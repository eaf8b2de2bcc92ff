/*
 * Game menu whose buttons toggle the inventory, collection, save, load and stats panels or quit
 * the application. Click listeners are added in Show and removed in Hide, so the buttons respond
 * only while the menu is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMenuSelectionViewController : BaseUITransitionViewController
{
    [SerializeField] private Button inventoryButton;
    [SerializeField] private Button collectionButton;
    [SerializeField] private Button saveButton;
    [SerializeField] private Button loadButton;
    [SerializeField] private Button statsButton;
    [SerializeField] private Button quitButton;

    /// <summary>
    /// Typed as the base transition controller, so any such view can be placed in each slot.
    /// </summary>
    [SerializeField] private BaseUITransitionViewController inventoryView;
    [SerializeField] private BaseUITransitionViewController collectionView;
    [SerializeField] private BaseUITransitionViewController saveView;
    [SerializeField] private BaseUITransitionViewController loadView;
    [SerializeField] private BaseUITransitionViewController statsView;

    public override void Show()
    {
        base.Show();
        // Show and Hide must alternate. Showing twice adds each listener twice, and a single click
        // then toggles its panel twice, leaving it as it was.
        inventoryButton.onClick.AddListener(OnInventoryButtonClicked);
        collectionButton.onClick.AddListener(OnCollectionButtonClicked);
        saveButton.onClick.AddListener(OnSaveButtonClicked);
        loadButton.onClick.AddListener(OnLoadButtonClicked);
        statsButton.onClick.AddListener(OnStatsButtonClicked);
        quitButton.onClick.AddListener(OnQuitButtonClicked);
    }

    private void OnQuitButtonClicked()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }

    public override void Hide()
    {
        base.Hide();
        inventoryButton.onClick.RemoveListener(OnInventoryButtonClicked);
        collectionButton.onClick.RemoveListener(OnCollectionButtonClicked);
        saveButton.onClick.RemoveListener(OnSaveButtonClicked);
        loadButton.onClick.RemoveListener(OnLoadButtonClicked);
        statsButton.onClick.RemoveListener(OnStatsButtonClicked);
        quitButton.onClick.RemoveListener(OnQuitButtonClicked);
    }
    /// <summary>
    /// Each handler toggles only its own panel, so several panels can be open at once.
    /// </summary>
    private void OnInventoryButtonClicked()
    {
        inventoryView.Toggle();
    }
    private void OnCollectionButtonClicked()
    {
        collectionView.Toggle();
    }
    private void OnSaveButtonClicked()
    {
        saveView.Toggle();
    }
    private void OnLoadButtonClicked()
    {
        loadView.Toggle();
    }
    private void OnStatsButtonClicked()
    {
        statsView.Toggle();
    }

    void Update()
    {
        // Logs whether this object is active in the hierarchy once per frame.
        Debug.Log(gameObject.activeInHierarchy);
    }
}
