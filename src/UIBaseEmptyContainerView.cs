/*
 * Pads a container with placeholder objects until views plus placeholders reach maxCount: three
 * models and maxCount five give two placeholders, none when models reach or pass maxCount.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBaseEmptyContainerView<ViewType, ModelType> : UIBaseContainerView<ViewType, ModelType>
    where ViewType : MonoBehaviour, IUIBaseView<ModelType>
    where ModelType : class
{
    [SerializeField]
    private GameObject emptyView;

    [SerializeField]
    protected int maxCount;

    private List<GameObject> emptyViews = new List<GameObject>();

    public override void Initialise(List<ModelType> modelData)
    {
        // base.Initialise calls this class's ClearViews, so old placeholders go before new ones
        // are added.
        base.Initialise(modelData);
        for (int i = prefabInstances.Count; i < maxCount; i++)
        {
            emptyViews.Add(Instantiate(emptyView, parent));
        }
    }

    protected override void ClearViews()
    {
        base.ClearViews();

        foreach(var emptyView in emptyViews)
        {
            Destroy(emptyView);
        }
        emptyViews.Clear();
    }
}
