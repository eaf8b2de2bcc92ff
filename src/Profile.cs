/*
 * Serializable save data for one profile, read from and written to JSON by ProfileLoader. The
 * constructor stamps every new instance with a version string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class Profile
{
    public int id;
    public string name;
    public string version;
    public int playTime;

    public Vector3 worldPosition;
    public Quaternion worldRotation;

    public List<MinionData> minionData;
    public int mainMinionIndex;

    /// <summary>
    /// Initialised here so that a new profile starts with empty story lists.
    /// </summary>
    public StoryData storyData = new StoryData();
    public Profile()
    {
        version = "1.0f";
    }
}
