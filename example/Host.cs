/*
 * Runs one text command at a time against the simulated engine. Words are split on spaces and the
 * first word picks the action. click calls a public parameterless method by reflection, key and
 * axis set the shared Input state that game scripts read, run advances the engine clock, and show
 * prints every object with its animator, sprite and jump state plus the saved PlayerPrefs.
 * Commands change static state, so their order matters.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part of a command typed one a line: click OBJECT METHOD, key NAME..., axis NAME VALUE,
// run SECONDS, show.
public static class Host
{
    public static void Execute(string line)
    {
        // RemoveEmptyEntries keeps doubled spaces from making empty words; a blank or all-space
        // line gives an empty array, so FirstOrDefault returns null and case null does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "click": Click(words[1], words[2]); break;
            // The held set is replaced, not added to: "key W" then "key escape" leaves only escape
            // held, and a bare "key" releases every key.
            case "key": Input.HeldKeys.Clear(); Input.HeldKeys.UnionWith(words.Skip(1)); break;
            // The value stays in Axes until another axis command for the same name.
            case "axis": Input.Axes[words[1]] = Number(words[2]); break;
            case "run": Engine.Run(Number(words[1])); break;
            case "show": Show(); break;
            default: Console.WriteLine($"Unknown command: {line}"); break;
        }
    }

    // A button press: the public method of that name on one of the object's scripts.
    static void Click(string objectName, string methodName)
    {
        // GetMethod with Type.EmptyTypes matches only a public method taking no arguments, and the
        // first script on the object that has one is used; a name Find does not resolve leaves
        // target null through the ?. operator.
        var target = GameObject.Find(objectName)?.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(methodName, Type.EmptyTypes) != null);
        if (target == null)
            Console.WriteLine($"No active object '{objectName}' with a button {methodName}.");
        else
            target.GetType().GetMethod(methodName, Type.EmptyTypes).Invoke(target, null);
    }

    static void Show()
    {
        // Invariant culture with "0.00" prints the time with a dot and two decimals on any
        // machine.
        Console.WriteLine($"scene {Engine.SceneName} at {Engine.Time.ToString("0.00", CultureInfo.InvariantCulture)} s");
        foreach (var g in Engine.Objects)
        {
            string line = $"  {g.name} [{g.tag}] at {g.transform.position}{(g.activeSelf ? "" : " inactive")}";
            if (g.GetComponent<Animator>() is Animator animator)
                line += $", {animator.runtimeAnimatorController?.name ?? "no controller"} Jump={animator.GetBool("Jump")} Walking={animator.GetBool("Walking")}";
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
                line += $", flipX={sprite.flipX}";
            if (g.GetComponent<Image>() is Image image)
                line += $", sprite {image.sprite?.name}";
            if (g.GetComponent<JoshScript>() is JoshScript josh)
                line += $", doubleJumps={josh.doubleJumps}";
            Console.WriteLine(line);
        }
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.Saved.Select(p => $"{p.Key}={p.Value}")));
    }

    /// <summary>
    /// Invariant parsing makes "0.02" mean two hundredths whatever the machine's locale; text that
    /// is not a number throws.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
