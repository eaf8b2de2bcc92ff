/*
 * Shows and hides a panel through its CanvasGroup. Show sets alpha to 1 and Hide sets it to 0. Two
 * serialized flags decide whether interactable and blocksRaycasts are switched along with the
 * alpha. Subclasses can override both methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class BaseViewController : MonoBehaviour
{
    [SerializeField] protected CanvasGroup canvasGroup;
    /// <summary>
    /// When a flag is false, the matching CanvasGroup setting is never touched and keeps whatever
    /// the scene gave it.
    /// </summary>
    [SerializeField] private bool controlInteractable = true;
    [SerializeField] private bool controlBlocksRaycast = true;

    public virtual void Show()
    {
        canvasGroup.alpha = 1f;
        if (controlInteractable)
        {
            canvasGroup.interactable = true;
        }

        if (controlBlocksRaycast)
        {
            canvasGroup.blocksRaycasts = true;
        }
    }

    public virtual void Hide()
    {
        canvasGroup.alpha = 0f;
        if (controlInteractable)
        {
            canvasGroup.interactable = false;
        }

        if (controlBlocksRaycast)
        {
            canvasGroup.blocksRaycasts = false;
        }
    }
}
