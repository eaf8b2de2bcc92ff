/*
 * Opponent made of one wild minion that acts on its own: each DoTurn raises OnAttack with ability
 * slot 0 right away, so the controller resolves its attack without waiting for input. When the
 * minion faints, Continue passes null, and the controller then ends combat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SingleRandomEncounter : ICombatant
{
    private MinionData singleMinion;
    private List<MinionData> data = new List<MinionData>();

    public event Action<bool> OnRun;
    public event Action<int> OnSwap;
    public event Action<int> OnAttack;
    public event Action OnCapture;

    public SingleRandomEncounter(MinionData singleMinion)
    {
        this.singleMinion = singleMinion;
        data.Add(singleMinion);
    }

    public bool CanCapture { get { return true; } }

    public void ClearEvents()
    {
        OnRun = null;
        OnSwap = null;
        OnAttack = null;
        OnCapture = null;
    }

    public void Continue(Action<MinionData> newMinionData)
    {
        newMinionData(null);
    }

    public void DoTurn()
    {
        Debug.Log("Single random encounter DoTurn");
        // With no subscriber nothing is raised and combat stalls; the controller subscribes before
        // calling DoTurn.
        if (OnAttack != null)
            OnAttack(0);
    }

    public void Finish()
    {

    }

    public int GetCurrentMinionIndex()
    {
        return 0;
    }

    public MinionData GetMinionData(int index)
    {
        // Ignores the index, so every slot maps to the one minion.
        return singleMinion;
    }

    public bool HasNext()
    {
        return false;
    }

    public List<MinionData> Minions()
    {
        return data;
    }

    public void MoveNextIndex()
    {

    }

    public void SetCurrentIndex(int index)
    {

    }

    public void CaptureMinion(MinionData data)
    {

    }
}
