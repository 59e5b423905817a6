// Stand-in for the Unity engine's 2D physics: bodies under gravity, box overlaps with their messages, and ray casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>
    /// A body of mass 1 that gravity pulls down and its velocity moves each frame.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>
        /// A force changes the velocity over one frame, an impulse at once.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }
    }

    /// <summary>
    /// A collider; a trigger reports overlaps as trigger messages.
    /// </summary>
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box of the given size centred on its object.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>
    /// What OnCollisionEnter2D receives: the other object.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// What a ray cast found; false when nothing was hit.
    /// </summary>
    public struct RaycastHit2D
    {
        public Transform transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
    }

    /// <summary>
    /// Moves the bodies, sends the overlap messages and casts rays.
    /// </summary>
    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// The first collider along the ray; one that holds the origin counts at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = default;
            float nearest = float.MaxValue;
            foreach (BoxCollider2D box in Host.All<BoxCollider2D>())
            {
                Vector3 centre = box.transform.position;
                float enter = 0, exit = float.MaxValue;
                if (Slab(origin.x, direction.x, centre.x, box.size.x / 2, ref enter, ref exit)
                    && Slab(origin.y, direction.y, centre.y, box.size.y / 2, ref enter, ref exit) && enter < nearest)
                {
                    nearest = enter;
                    hit.transform = box.transform;
                }
            }
            return hit;
        }

        private static bool Slab(float origin, float direction, float centre, float half, ref float enter, ref float exit)
        {
            if (direction == 0)
                return Math.Abs(origin - centre) <= half;
            float near = (centre - half - origin) / direction, far = (centre + half - origin) / direction;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
            return enter <= exit;
        }

        /// <summary>
        /// Moves every body, then sends enter messages for pairs that start to overlap and trigger exits for
        /// pairs that stop.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in Host.All<Rigidbody2D>())
            {
                body.velocity += new Vector2(0, -9.81f) * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            List<BoxCollider2D> boxes = Host.All<BoxCollider2D>();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach ((BoxCollider2D a, BoxCollider2D b) in now)
                if (!touching.Contains((a, b)))
                    Send(a, b, true);
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching)
                if (!now.Contains((a, b)) && a && b)
                    Send(a, b, false);
            touching = now;
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
        }

        private static void Send(BoxCollider2D a, BoxCollider2D b, bool enter)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Host.Tell(a.gameObject, enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", b);
                Host.Tell(b.gameObject, enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", a);
            }
            else if (enter)
            {
                Host.Tell(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Host.Tell(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }
}
