/*
 * Holds the profile chosen in the menu. Its object survives scene loads, so the World scene can
 * read the choice.
 */
using UnityEngine;

public class PersistentData : MonoBehaviour
{
    private Profile currentProfile;
    public Profile CurrentProfile { get => currentProfile; set => currentProfile = value; }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
