using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the example in a profile folder of its own and plays a player's commands into it.
/// </summary>
public class Play
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "minion-tests", Guid.NewGuid().ToString("N"));
    public readonly Host Host;
    private readonly StringWriter output = new StringWriter();

    public Play(params string[] savedProfiles)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        Directory.CreateDirectory(Path.Combine(Folder, "Profiles"));
        for (int i = 0; i < savedProfiles.Length; i++)
        {
            ProfileLoader.SaveProfile(new Profile { id = i + 1, name = savedProfiles[i] });
        }
        Host = new Host(output);
    }

    /// <summary>The World scene, entered by choosing a profile in the menu.</summary>
    public static Play World()
    {
        var play = new Play("Ash");
        play.Run("click Select");
        return play;
    }

    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands)
        {
            Host.Execute(command);
        }
        return output.ToString();
    }

    public string Screen => Run("show");

    public T Find<T>(string name) => Host.Find(name).GetComponent<T>();

    public static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
