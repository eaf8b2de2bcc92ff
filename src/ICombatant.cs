/*
 * Declares what a combatant offers: events for run, swap, attack and capture, an index over its
 * MinionData list, and calls to act, finish or continue.
 */
using System.Collections.Generic;

public interface ICombatant
{
    event System.Action<bool> OnRun;
    event System.Action<int> OnSwap;
    event System.Action<int> OnAttack; 
    event System.Action OnCapture;

    void ClearEvents();

    bool CanCapture { get; }

    int GetCurrentMinionIndex();

    void MoveNextIndex();

    void SetCurrentIndex(int index);

    MinionData GetMinionData(int index);

    List<MinionData> Minions();

    bool HasNext();

    void CaptureMinion(MinionData data);

    void DoTurn();

    void Finish();

    void Continue(System.Action<MinionData> newMinionData);
}
