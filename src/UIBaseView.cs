/*
 * Generic base for transition views that fill themselves from a model of type T through
 * Initialise.
 */
using UnityEngine;

public abstract class UIBaseView<T> : BaseUITransitionViewController,IUIBaseView<T> 
{
    public abstract void Initialise(T model);
}
