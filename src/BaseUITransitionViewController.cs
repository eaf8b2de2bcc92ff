/*
 * Shows and hides a UI view by playing an optional transition forward or in reverse, recording the
 * state in IsShowing, which Toggle reads to pick the opposite call.
 */
using UnityEngine;

public abstract class BaseUITransitionViewController : MonoBehaviour
{
    [SerializeField]
    private AbstractTransition transition;

    public bool IsShowing { get; internal set; }

    public virtual void Show()
    {
        if(transition != null)
        {
            transition.PlayForward();
        }
        // Set even when no transition is assigned.
        IsShowing = true;
    }

    public virtual void Hide()
    {
        if(transition != null)
        {
            transition.PlayReverse();
        }
        IsShowing = false;
    }

    public void Toggle()
    {
        if (IsShowing)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }
}
