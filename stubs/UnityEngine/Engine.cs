// Stand-in for the Unity engine: the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// Plays the current scene. A frame is 0.02 s of game time: Start for the scripts not yet started,
/// FixedUpdate, a physics step, Update, coroutines, then the frame's Destroy calls take effect, then
/// a scene asked for with SceneManager.LoadScene replaces the current one.
/// </summary>
public static class Engine
{
    public const float FrameTime = 0.02f;
    public static readonly List<GameObject> Objects = new();
    public static string SceneName { get; private set; }
    public static float Time => frames * FrameTime;

    internal static string nextScene;
    static int frames;
    static readonly HashSet<MonoBehaviour> started = new();
    static readonly HashSet<GameObject> destroyed = new();
    static readonly List<Routine> routines = new();

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public float resumeAt;
    }

    // Replaces the current scene with the one that the host's builder of that name makes.
    public static void Load(string sceneName)
    {
        Objects.Clear();
        started.Clear();
        routines.Clear();
        Physics2D.touching.Clear();
        SceneName = sceneName;
        SceneManager.Builders[sceneName]();
    }

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && Application.isPlaying; i--)
            Frame();
    }

    public static void Frame()
    {
        foreach (var behaviour in Behaviours())
            if (started.Add(behaviour))
                Call(behaviour, "Start");
        foreach (var behaviour in Behaviours().Where(started.Contains))
            Call(behaviour, "FixedUpdate");
        Physics2D.Step(FrameTime);
        foreach (var behaviour in Behaviours().Where(started.Contains))
            Call(behaviour, "Update");
        foreach (var routine in routines.Where(r => r.resumeAt <= Time + 0.001f).ToList())
            Resume(routine);

        Objects.RemoveAll(destroyed.Contains);
        routines.RemoveAll(r => destroyed.Contains(r.owner.gameObject));
        destroyed.Clear();
        frames++;
        string sceneName = nextScene;
        nextScene = null;
        if (sceneName != null)
            Load(sceneName);
    }

    internal static void Destroy(Object obj)
    {
        if (obj is GameObject gameObject)
            destroyed.Add(gameObject);
    }

    internal static void StartCoroutine(MonoBehaviour owner, string methodName)
    {
        var routine = new Routine { owner = owner, steps = (IEnumerator)Call(owner, methodName) };
        routines.Add(routine);
        Resume(routine);
    }

    // WaitForSeconds resumes after that much game time, anything else on the next frame.
    static void Resume(Routine routine)
    {
        if (!routine.steps.MoveNext())
            routines.Remove(routine);
        else
            routine.resumeAt = Time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : FrameTime);
    }

    // Calls a method of each script of the object, found by name as Unity does.
    internal static void Send(GameObject target, string methodName, object argument)
    {
        foreach (var behaviour in target.GetComponents<MonoBehaviour>())
            Call(behaviour, methodName, argument);
    }

    static object Call(MonoBehaviour behaviour, string methodName, params object[] arguments) =>
        behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);

    static List<MonoBehaviour> Behaviours() => Objects.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

    internal static List<Collider2D> Colliders() => Objects.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
}
