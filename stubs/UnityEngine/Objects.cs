// Stand-in for the Unity engine: the objects and components that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    // Removes a GameObject from the scene at the end of the current frame.
    public static void Destroy(Object obj) => Engine.Destroy(obj);

    // Copies a GameObject and its components into the scene at that position.
    public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
        copy.components.Clear();
        foreach (var component in original.components)
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        copy.transform.position = position;
        return copy;
    }
}

// An object of the current scene; a new one joins the scene, and a prefab is one the host takes out.
public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; internal set; } = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.Objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this, name = name };
        components.Add(component);
        return component;
    }
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;

    // The first active object of the scene with that name, else null.
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeSelf && g.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Transform : Component
{
    public Vector2 position;
}

public class MonoBehaviour : Component
{
    // Runs the IEnumerator method of that name up to its first yield, then on from frame to frame.
    public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
}

// A body that falls under gravity unless kinematic; MovePosition moves it at once.
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;
    public Vector2 position { get => transform.position; set => transform.position = value; }
    public void MovePosition(Vector2 position) => this.position = position;
}

// A box of its size centred on its object.
public class Collider2D : Component
{
    public Vector2 size = new Vector2(1f, 1f);
    public bool isTrigger;
    public Bounds bounds => new Bounds { center = transform.position, extents = size * 0.5f };
}

public class CapsuleCollider2D : Collider2D { }

public struct Bounds
{
    public Vector2 center, extents;
    public Vector2 min => center - extents;
    public Vector2 max => center + extents;
}

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new();
    public RuntimeAnimatorController runtimeAnimatorController;
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
}

public class SpriteRenderer : Component
{
    public bool flipX;
}

// Blank placeholder art: only a name.
public class Sprite : Object { }
public class RuntimeAnimatorController : Object { }

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public class SerializeField : Attribute { }
