// Stand-in for the Unity engine: input, saved preferences and the small services the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode { None, W, I, T, UpArrow }

public static class Input
{
    // The keys that the host holds, by KeyCode name or by Unity's lower-case name.
    public static readonly HashSet<string> HeldKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    public static readonly Dictionary<string, float> Axes = new();

    public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float value) ? value : 0f;
    public static bool GetKey(KeyCode key) => HeldKeys.Contains(key.ToString());
    public static bool GetKey(string name) => HeldKeys.Contains(name);
}

// Saved ints, kept in memory; a missing key reads 0.
public static class PlayerPrefs
{
    public static readonly SortedDictionary<string, int> Saved = new();

    public static int GetInt(string key) => Saved.TryGetValue(key, out int value) ? value : 0;
    public static void SetInt(string key, int value) => Saved[key] = value;
}

public static class Debug
{
    // Nothing: there is no renderer.
    public static void DrawRay(Vector2 start, Vector2 direction) { }
}

public static class Application
{
    public static bool isPlaying = true;

    // The host stops playing.
    public static void Quit() => isPlaying = false;
}

public class WaitForSeconds
{
    public readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
