// Stand-in for the Unity engine, written from this game's calls: 2D colliders and the contacts
// between them. There are no dynamics: a contact only sends its enter message.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 center
        {
            get
            {
                Vector3 scale = transform.localScale;
                return (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float worldRadius => radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal Vector2 halfSize => new Vector2(Math.Abs(size.x * transform.localScale.x) / 2f, Math.Abs(size.y * transform.localScale.y) / 2f);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    internal static class Physics2D
    {
        // finds the pairs that began to overlap since the last frame and sends them their messages
        internal static void Step(ref HashSet<(Collider2D, Collider2D)> previous)
        {
            var colliders = new List<Collider2D>();
            var bodies = new List<bool>();
            foreach (GameObject g in Engine.objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Collider2D col && col.enabled && !col.dead)
                        {
                            colliders.Add(col);
                            // Only a Rigidbody2D on the collider's own object counts here, unlike
                            // Unity, where a collider also belongs to a Rigidbody2D on a parent
                            // object.
                            bodies.Add(g.GetComponent<Rigidbody2D>() != null);
                        }

            var current = new HashSet<(Collider2D, Collider2D)>();
            var began = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider2D a = colliders[i];
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D b = colliders[j];
                    if (a.gameObject == b.gameObject || (!bodies[i] && !bodies[j]) || !Overlap(a, b)) continue;
                    current.Add((a, b));
                    if (!previous.Contains((a, b))) began.Add((a, b));
                }
            }
            previous = current;

            foreach ((Collider2D a, Collider2D b) in began)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Deliver(a, "OnTriggerEnter2D", b);
                    Deliver(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Deliver(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Deliver(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        private static void Deliver(Collider2D to, string message, object other)
        {
            if (!to.dead && to.gameObject.activeInHierarchy) Engine.Send(to.gameObject, message, other);
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                float reach = ca.worldRadius + cb.worldRadius;
                return (ca.center - cb.center).sqrMagnitude < reach * reach;
            }
            // Boxes are treated as axis-aligned, ignoring eulerAngles, unlike Unity, where a
            // BoxCollider2D turns with its transform's rotation.
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
            {
                Vector2 d = ba.center - bb.center, reach = ba.halfSize + bb.halfSize;
                return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y;
            }
            CircleCollider2D circle = a as CircleCollider2D ?? (CircleCollider2D)b;
            BoxCollider2D box = a as BoxCollider2D ?? (BoxCollider2D)b;
            Vector2 c = circle.center, bc = box.center, half = box.halfSize;
            var nearest = new Vector2(Math.Clamp(c.x, bc.x - half.x, bc.x + half.x), Math.Clamp(c.y, bc.y - half.y, bc.y + half.y));
            return (c - nearest).sqrMagnitude < circle.worldRadius * circle.worldRadius;
        }
    }
}
