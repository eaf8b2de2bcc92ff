/*
 * Container that builds portrait views from MinionData; all of its behaviour comes from its
 * generic base.
 */
using UnityEngine;

public class UIPortraitContainerView: UIBaseEmptyContainerView<UIPortraitView,MinionData>
{

}
