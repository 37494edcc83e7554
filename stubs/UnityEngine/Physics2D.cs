// Stand-in for the Unity engine: gravity, landing on boxes, triggers and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct RaycastHit2D
{
    public Collider2D collider;
}

public static class Physics2D
{
    const float Gravity = -9.81f;
    internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    // The nearest box on a layer in the mask that the segment from origin crosses; direction is of unit length.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        var hit = new RaycastHit2D();
        float nearest = float.MaxValue;
        foreach (var collider in Engine.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
        {
            float enter = 0f, exit = distance;
            Bounds box = collider.bounds;
            if (Clip(origin.x, direction.x, box.min.x, box.max.x, ref enter, ref exit)
                && Clip(origin.y, direction.y, box.min.y, box.max.y, ref enter, ref exit) && enter < nearest)
            {
                nearest = enter;
                hit.collider = collider;
            }
        }
        return hit;
    }

    // Narrows [enter, exit] to the part of the ray that lies within [min, max] on one axis.
    static bool Clip(float origin, float direction, float min, float max, ref float enter, ref float exit)
    {
        if (direction == 0f)
            return origin >= min && origin <= max;
        float a = (min - origin) / direction, b = (max - origin) / direction;
        enter = Math.Max(enter, Math.Min(a, b));
        exit = Math.Min(exit, Math.Max(a, b));
        return enter <= exit;
    }

    // Moves the bodies that are not kinematic under gravity and lands them on top of solid boxes, then
    // calls OnTriggerEnter2D on both sides of each pair with a trigger that has started to overlap.
    internal static void Step(float dt)
    {
        var colliders = Engine.Colliders();
        foreach (var body in Engine.Objects.Where(g => g.activeSelf).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null && !b.isKinematic))
        {
            var own = body.GetComponent<Collider2D>();
            float before = body.position.y;
            body.velocity.y += Gravity * dt;
            body.position += body.velocity * dt;
            if (own == null || own.isTrigger)
                continue;
            foreach (var ground in colliders.Where(c => c != own && !c.isTrigger))
            {
                Bounds me = own.bounds, top = ground.bounds;
                if (before - me.extents.y >= top.max.y - 0.01f && me.min.y < top.max.y && Math.Abs(me.center.x - top.center.x) < me.extents.x + top.extents.x)
                {
                    body.position = new Vector2(body.position.x, top.max.y + me.extents.y);
                    body.velocity.y = 0f;
                }
            }
        }

        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                if (!(a.isTrigger || b.isTrigger) || !Overlap(a.bounds, b.bounds))
                    continue;
                now.Add((a, b));
                if (touching.Contains((a, b)))
                    continue;
                Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        touching = now;
    }

    static bool Overlap(Bounds a, Bounds b) =>
        Math.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x && Math.Abs(a.center.y - b.center.y) < a.extents.y + b.extents.y;
}
