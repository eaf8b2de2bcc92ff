/*
 * Keeps the player's party as a serialized list and marks its leader by index in that list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's party and which of its minions leads.
/// </summary>
public class Trainer : MonoBehaviour
{
    [SerializeField]
    private List<MinionData> minions = new List<MinionData>();

    public int mainMinionIndex;

    public List<MinionData> Minions
    {
        get { return minions; }
    }

    public MinionData MainMinion
    {
        get { return minions[mainMinionIndex]; }
        // Matches by reference, since MinionData has no Equals of its own; an object not in the
        // list gives -1.
        set { mainMinionIndex = minions.IndexOf(value); }
    }

    public void CaptureMinion(MinionData data)
    {
        minions.Add(data);
    }
}
