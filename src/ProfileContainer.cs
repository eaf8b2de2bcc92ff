/*
 * Wraps the profile list, loading it from disk when the object is constructed. Profiles returns
 * that same list object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProfileContainer
{
    private List<Profile> profiles = new List<Profile>();
    public List<Profile> Profiles => profiles;
    public ProfileContainer()
    {
        profiles = ProfileLoader.LoadProfiles();
    }
}
