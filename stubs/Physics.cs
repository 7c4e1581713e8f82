// Stand-in for the Unity engine's physics: box colliders placed by their object's pose, trigger
// messages and Raycast. Nothing integrates: the host places the bodies. Our own plain code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        Vector3[] Axes()
        {
            Quaternion r = transform.rotation;
            return new Vector3[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
        }

        Vector3 Middle() { return transform.position + transform.rotation * center; }

        // The box's extent along an axis, as the interval of its projection.
        void Project(Vector3 axis, out float min, out float max)
        {
            Vector3[] u = Axes();
            float c = Vector3.Dot(Middle(), axis);
            float e = Math.Abs(Vector3.Dot(u[0], axis)) * size.x / 2 + Math.Abs(Vector3.Dot(u[1], axis)) * size.y / 2 + Math.Abs(Vector3.Dot(u[2], axis)) * size.z / 2;
            min = c - e;
            max = c + e;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3[] a = Axes(), b = other.Axes();
            List<Vector3> axes = a.Concat(b).ToList();
            foreach (Vector3 x in a) foreach (Vector3 y in b) axes.Add(Vector3.Cross(x, y));
            foreach (Vector3 axis in axes.Where(v => v.magnitude > 1e-4f))
            {
                Project(axis, out float minA, out float maxA);
                other.Project(axis, out float minB, out float maxB);
                if (maxA <= minB || maxB <= minA) return false;
            }
            return true;
        }

        // The distance at which the ray enters the box, or -1 when it misses or starts inside.
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            Quaternion back = Quaternion.Inverse(transform.rotation);
            Vector3 o = back * (origin - Middle()), d = back * direction;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-6f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return -1;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near > 0 ? near : -1;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool isKinematic;
    }

    /// <summary>
    /// The hit carries only its collider; Unity's RaycastHit also gives the point, normal and
    /// distance.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider trigger, Collider body)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Live()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                float t = c.Enter(origin, direction.normalized);
                if (t > 0 && t <= best) { best = t; hitInfo.collider = c; }
            }
            return hitInfo.collider != null;
        }

        // Sends OnTriggerEnter when a trigger and a body with a Rigidbody begin to overlap, OnTriggerExit when they part.
        internal static void Step()
        {
            Collider[] live = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // Only a Rigidbody on the non-trigger side counts here; Unity also reports a trigger
            // that has its own Rigidbody touching a collider without one.
            foreach (Collider t in live.Where(c => c.isTrigger))
                foreach (Collider b in live.Where(c => c.gameObject != t.gameObject && c.GetComponent<Rigidbody>() != null))
                    if (t.Overlaps(b)) now.Add((t, b));
            // The message goes only to the trigger's object; Unity sends OnTriggerEnter and
            // OnTriggerExit to the other collider's object as well.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Tell(pair.Item1, "OnTriggerEnter", pair.Item2);
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                if (pair.trigger && pair.body && pair.trigger.gameObject.activeInHierarchy && pair.body.gameObject.activeInHierarchy) Tell(pair.trigger, "OnTriggerExit", pair.body);
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell(Collider trigger, string message, Collider other)
        {
            foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, message, other);
        }
    }
}
