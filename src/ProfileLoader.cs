/*
 * Stores each profile as a JSON file in a Profiles folder under Unity's persistent data path, with
 * the profile's id as the file name. Loading creates the folder if needed and parses every file in
 * it. Saving and deleting find a profile's file by its id, so two profiles with the same id share
 * one file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class ProfileLoader
{
    private static string ProfileLocation => Application.persistentDataPath + "/Profiles";
    public static List<Profile> LoadProfiles()
    {
        if (!Directory.Exists(ProfileLocation))
        {
            Directory.CreateDirectory(ProfileLocation);
        }

        List<Profile> profiles = new List<Profile>();
        var files = Directory.GetFiles(ProfileLocation);
        foreach (var file in files)
        {
            string contents = File.ReadAllText(file);
            // Every file in the folder is parsed as a profile; the file name and extension are not
            // checked.
            profiles.Add(JsonUtility.FromJson<Profile>(contents));
        }
        return profiles;
    }

    /// <summary>
    /// Saving does not create the folder. It relies on LoadProfiles having made it; otherwise
    /// WriteAllText throws.
    /// </summary>
    public static void SaveProfile(Profile profile)
    {
        File.WriteAllText(ProfileLocation + "/" + profile.id, JsonUtility.ToJson(profile));
    }

    public static void SaveProfiles(List<Profile> profiles)
    {
        foreach (var profile in profiles)
        {
            File.WriteAllText(ProfileLocation + "/" + profile.id, JsonUtility.ToJson(profile));
        }
    }

    public static void DeleteProfile(Profile profile)
    {
        // A missing file is skipped, so deleting the same profile twice does nothing.
        if (File.Exists(ProfileLocation + "/" + profile.id))
        {
            File.Delete(ProfileLocation + "/" + profile.id);
        }
    }
}
