using UnityEngine;

/// <summary>
/// Scene-side access point to the minion asset, like AbilityDataService.
/// </summary>
public class MinionDataService : MonoBehaviour
{
    [SerializeField]
    MinionDatabase minionDatabase;

    public MinionDatabase Database
    {
        get { return minionDatabase; }
    }
}
