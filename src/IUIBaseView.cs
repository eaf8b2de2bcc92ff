/*
 * The one call a container makes to give each new view its model.
 */
using UnityEngine;

public interface IUIBaseView<ModelType>
{
    void Initialise(ModelType model);
}
