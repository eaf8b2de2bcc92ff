/*
 * Builds one prefab view per model under a parent and lets the user drag those views to reorder
 * them. Initialise first destroys earlier views through the overridable ClearViews, then creates
 * and initialises one view per model. The drag handlers share draggingObject: begin picks a
 * hovered created view, drag moves it and sets its order from pointer x, end fixes the order and
 * clears it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBaseContainerView<ViewType, ModelType> : BaseUITransitionViewController, IBeginDragHandler, IDragHandler, IEndDragHandler
    where ViewType : MonoBehaviour, IUIBaseView<ModelType>
    where ModelType : class
{
    [SerializeField]
    private ViewType prefab;

    [SerializeField]
    protected Transform parent;

    [SerializeField]
    private float dragSizeValue;

    /// <summary>
    /// Holds only views made by Initialise, so ClearViews and drag picking touch nothing else under
    /// the parent.
    /// </summary>
    protected List<ViewType> prefabInstances = new List<ViewType>();

    [SerializeField]
    protected List<ModelType> currentModelList = new List<ModelType>();

    private GameObject draggingObject;

    public virtual void Initialise(List<ModelType> modelData)
    {
        ClearViews();
        foreach (var model in modelData)
        {
            var view = Instantiate(prefab, parent);
            view.Initialise(model);
            prefabInstances.Add(view);
        }
    }

    protected virtual void ClearViews()
    {
        foreach (var prefab in prefabInstances)
        {
            Destroy(prefab.gameObject);
        }
        prefabInstances.Clear();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.hovered.Count > 0)
        {
            // Hovered objects that are not created views, such as other children or the container,
            // are ignored, so no drag starts.
            var hoveredObjects = eventData.hovered.Where(a => prefabInstances.Any(b => b.gameObject == a)).Take(1);
            if (hoveredObjects.Count() > 0)
            {
                draggingObject = hoveredObjects.ElementAt(0);
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (draggingObject == null)
        {
            return;
        }
        draggingObject.transform.Translate(eventData.delta.x, eventData.delta.y, 0f);
        // Each dragSizeValue pixels of screen x is one slot; with 100 and x at 250 the view
        // becomes sibling 2.
        var siblingIndex = Mathf.FloorToInt(eventData.position.x / dragSizeValue);
        draggingObject.transform.SetSiblingIndex(siblingIndex);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (draggingObject != null)
        {
            var siblingIndex = Mathf.FloorToInt(eventData.position.x / dragSizeValue);
            draggingObject.transform.SetSiblingIndex(siblingIndex);
        }
        // Cleared even when nothing was dragged, so the next drag needs a fresh begin.
        draggingObject = null;
        // Relays out this container at once so views sit in their new sibling order.
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
    }
}
