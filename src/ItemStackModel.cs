/*
 * Serializable data for one inventory stack: its sprite, name and count.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ItemStackModel
{
    public Sprite sprite;
    public string name;
    public int count;
}
