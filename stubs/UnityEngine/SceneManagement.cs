// Stand-in for the Unity engine: loading a scene by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The host's builder of each scene, by its name.
    public static readonly Dictionary<string, Action> Builders = new();

    // Replaces the scene at the end of the frame; an unknown name is reported and nothing loads.
    public static void LoadScene(string sceneName)
    {
        if (sceneName != null && Builders.ContainsKey(sceneName))
            Engine.nextScene = sceneName;
        else
            Console.WriteLine($"No scene named '{sceneName}': nothing loads.");
    }
}
