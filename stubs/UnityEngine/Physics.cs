// A plain stand-in of the Unity engine: colliders as spheres, raycasts, triggers, rigidbodies and
// navigation agents that walk straight to their destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider { }

    /// <summary>Taken as a sphere of its radius.</summary>
    public class CapsuleCollider : Collider { }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "barricate" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders(IEnumerable<GameObject> active) => active.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);

        /// <summary>The nearest enabled collider of an active object that the ray meets, skipping
        /// those it starts inside and those whose layer the mask leaves out.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = ~(1 << 2))
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders(Host.Active()).Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 to = c.transform.position - origin;
                if (to.magnitude <= c.radius) continue;
                float along = Vector3.Dot(to, d);
                float off2 = to.magnitude * to.magnitude - along * along;
                if (along < 0 || off2 > c.radius * c.radius) continue;
                float t = along - (float)Math.Sqrt(c.radius * c.radius - off2);
                if (t <= maxDistance && t < hit.distance) hit = new RaycastHit { distance = t, point = origin + d * t, collider = c };
            }
            return hit.collider != null;
        }

        internal static void Reset() => touching.Clear();

        /// <summary>Moves agents and bodies, then sends OnTriggerEnter to both objects of each pair of
        /// enabled colliders, one a trigger, that began to overlap this frame.</summary>
        internal static void Step(IEnumerable<GameObject> active)
        {
            foreach (GameObject g in active)
            {
                foreach (NavMeshAgent a in g.GetComponents<NavMeshAgent>()) a.Step();
                foreach (Rigidbody r in g.GetComponents<Rigidbody>()) g.transform.position += r.velocity * Time.deltaTime;
            }
            Collider[] all = Colliders(active).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger)
                        && Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].radius + all[j].radius)
                        now.Add((all[i], all[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)))
            {
                a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
            touching = now;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>A force over one physics step (0.02 s) on a body of mass 1.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    /// <summary>Walks its object straight toward the destination, facing the way it goes.</summary>
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;
        public bool isStopped;

        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        internal void Step()
        {
            Vector3 to = destination - transform.position;
            if (isStopped || !enabled || to.magnitude < 1e-4f) return;
            transform.rotation = Quaternion.LookRotation(to);
            transform.position += to.normalized * Math.Min(speed * Time.deltaTime, to.magnitude);
        }
    }
}
