/*
 * Base for components that play a transition in two directions; subclasses supply PlayForward and
 * PlayReverse.
 */
using UnityEngine;

public abstract class AbstractTransition : MonoBehaviour
{
    public abstract void PlayForward();
    public abstract void PlayReverse();
}
