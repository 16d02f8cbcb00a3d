// A stand-in for Unity's physics, not Unity's: plain axis-aligned boxes (a collider is its transform's
// position and scale). A body that is not kinematic takes forces, falls, slows to a standstill and is pushed
// out of the boxes it overlaps; touching boxes get OnCollisionEnter once, OnCollisionStay on every
// frame they touch, then OnCollisionExit.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        /// <summary>
        /// Read-only here, whereas Unity's Rigidbody.position can also be set.
        /// </summary>
        public Vector3 position => transform.position;

        public void AddForce(float x, float y, float z)
        {
            if (!isKinematic) velocity += new Vector3(x, y, z) * Physics.step; // a mass of 1
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider { }

    public class Collision
    {
        /// <summary>
        /// Carries only the other collider, unlike Unity's Collision, which also gives contacts,
        /// relative velocity and the other rigidbody.
        /// </summary>
        public Collider collider;
    }

    static class Physics
    {
        internal const float step = 0.02f, gravity = 9.81f, friction = 10f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static bool Overlap(Collider a, Collider b, float margin)
        {
            for (int i = 0; i < 3; i++)
                if (Mathf.Abs(a.transform.position[i] - b.transform.position[i]) >= (a.transform.localScale[i] + b.transform.localScale[i]) / 2 + margin) return false;
            return true;
        }

        internal static void Step()
        {
            var colliders = Engine.Live().Select(g => g.GetComponent<Collider>()).Where(c => c is not null).ToList();
            foreach (var c in colliders)
            {
                var rb = c.GetComponent<Rigidbody>();
                if (rb is null || rb.isKinematic) continue;
                rb.velocity.y -= gravity * step;
                for (int i = 0; i < 3; i++)
                {
                    var p = c.transform.position;
                    p[i] += rb.velocity[i] * step;
                    c.transform.position = p;
                    foreach (var o in colliders)
                    {
                        if (o == c || !Overlap(c, o, -0.0001f)) continue;
                        float half = (c.transform.localScale[i] + o.transform.localScale[i]) / 2, at = o.transform.position[i];
                        p[i] = p[i] < at ? at - half : at + half;
                        c.transform.position = p;
                        rb.velocity[i] = 0;
                    }
                }
                rb.velocity.x = Slow(rb.velocity.x);
                rb.velocity.z = Slow(rb.velocity.z);
            }
            var now = new HashSet<(Collider, Collider)>();
            // Here a pair counts when either box has a Rigidbody, kinematic or not; in Unity a
            // pair in which neither is a non-kinematic Rigidbody gets no collision messages.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].GetComponent<Rigidbody>() ?? colliders[j].GetComponent<Rigidbody>()) is not null && Overlap(colliders[i], colliders[j], 0.01f))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
            {
                if (!contacts.Contains(pair)) Tell(pair, "OnCollisionEnter");
                Tell(pair, "OnCollisionStay");
            }
            foreach (var pair in contacts.Where(p => !now.Contains(p))) Tell(pair, "OnCollisionExit");
            contacts = now;
        }

        static float Slow(float v) => Mathf.Abs(v) <= friction * step ? 0 : v - friction * step * System.Math.Sign(v);

        static void Tell((Collider a, Collider b) pair, string message)
        {
            Tell(pair.a, pair.b, message);
            Tell(pair.b, pair.a, message);
        }

        static void Tell(Collider self, Collider other, string message)
        {
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && !other.destroyed && b.gameObject.activeInHierarchy) Engine.Send(b, message, new Collision { collider = other });
        }
    }
}
