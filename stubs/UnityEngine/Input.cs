// A plain stand-in for the Unity engine: input that the host sets for a frame, time, randomness, the log and the application.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        I,
        S
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();
        public static readonly HashSet<int> mouseButtonsHeld = new HashSet<int>();
        public static readonly HashSet<string> buttonsHeld = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetMouseButtonUp(int button) => mouseButtonsUp.Contains(button);
        public static bool GetMouseButton(int button) => mouseButtonsHeld.Contains(button);
        public static bool GetButton(string name) => buttonsHeld.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0f;
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    /// <summary>The player's log: standard error, so standard output stays the host's screen.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) => Log("Error: " + message);
    }

    public static class Application
    {
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "Game");

        public static void Quit() => PlayerLoop.QuitRequested = true;
    }
}
