// Stand-in for the engine's physics: plain axis-aligned boxes. Solid boxes carry a
// CharacterController; trigger boxes call OnTriggerEnter on the moving hierarchy's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min;
        public Vector3 max;

        public Vector3 center
        {
            get { return (min + max) * 0.5f; }
        }

        public bool Intersects(Bounds other)
        {
            return min.x <= other.max.x && max.x >= other.min.x
                && min.y <= other.max.y && max.y >= other.min.y
                && min.z <= other.max.z && max.z >= other.min.z;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>World bounds: the box through its transform chain (scale, rotation, position).</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 half = size * 0.5f;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3(
                        center.x + ((i & 1) == 0 ? -half.x : half.x),
                        center.y + ((i & 2) == 0 ? -half.y : half.y),
                        center.z + ((i & 4) == 0 ? -half.z : half.z));
                    Vector3 p = transform.TransformPoint(corner);
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                }
                return new Bounds { min = min, max = max };
            }
        }
    }

    /// <summary>
    /// Move moves, then stands on the highest solid top under its x,z that lies between its foot
    /// (the object's position) and stepOffset above the higher of its foot before and after the
    /// move, so a fast fall lands instead of passing through; there is no sideways blocking.
    /// </summary>
    public class CharacterController : Collider
    {
        public float stepOffset = 0.3f;

        private readonly Dictionary<BoxCollider, HashSet<BoxCollider>> touching = new Dictionary<BoxCollider, HashSet<BoxCollider>>();

        public Vector3 velocity { get; private set; }

        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 before = transform.position;
            Vector3 p = before + motion;
            float bestTop = float.MinValue;
            List<(BoxCollider box, Bounds bounds)> others = new List<(BoxCollider, Bounds)>();
            foreach (BoxCollider box in Host.ActiveColliders())
            {
                if (!IsOwn(box))
                {
                    others.Add((box, box.bounds));
                }
            }
            foreach ((BoxCollider box, Bounds b) in others)
            {
                if (box.isTrigger)
                {
                    continue;
                }
                if (p.x >= b.min.x && p.x <= b.max.x && p.z >= b.min.z && p.z <= b.max.z
                    && b.max.y >= p.y && b.max.y <= Mathf.Max(p.y, before.y) + stepOffset && b.max.y > bestTop)
                {
                    bestTop = b.max.y;
                }
            }
            isGrounded = bestTop > float.MinValue;
            if (isGrounded)
            {
                p.y = bestTop;
            }
            transform.position = p;
            velocity = (p - before) / Time.deltaTime;
            CheckTriggers(others);
        }

        bool IsOwn(Component c)
        {
            for (Transform t = c.transform; (object)t != null; t = t.parent)
            {
                if (ReferenceEquals(t, transform))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each box of this hierarchy, in child order and at its position at its turn, enters the
        /// active triggers outside the hierarchy that it did not touch after the last move.
        /// </summary>
        void CheckTriggers(List<(BoxCollider box, Bounds bounds)> others)
        {
            List<BoxCollider> own = new List<BoxCollider>();
            CollectBoxes(transform, own);
            foreach (BoxCollider mine in own)
            {
                if (!mine || !mine.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Bounds myBounds = mine.bounds;
                HashSet<BoxCollider> now = new HashSet<BoxCollider>();
                List<BoxCollider> entered = new List<BoxCollider>();
                touching.TryGetValue(mine, out HashSet<BoxCollider> before);
                foreach ((BoxCollider other, Bounds otherBounds) in others)
                {
                    if (other.isTrigger && myBounds.Intersects(otherBounds))
                    {
                        now.Add(other);
                        if (before == null || !before.Contains(other))
                        {
                            entered.Add(other);
                        }
                    }
                }
                touching[mine] = now;
                foreach (BoxCollider other in entered)
                {
                    foreach (MonoBehaviour script in mine.gameObject.GetComponents<MonoBehaviour>())
                    {
                        Host.SendMessage(script, "OnTriggerEnter", other);
                    }
                }
            }
        }

        static void CollectBoxes(Transform t, List<BoxCollider> into)
        {
            into.AddRange(t.gameObject.GetComponents<BoxCollider>());
            foreach (Transform child in t.children.ToArray())
            {
                CollectBoxes(child, into);
            }
        }
    }
}
