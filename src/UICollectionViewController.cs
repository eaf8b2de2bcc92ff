/*
 * Collection panel with no behaviour beyond its transition view base.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICollectionViewController :BaseUITransitionViewController
{

}
