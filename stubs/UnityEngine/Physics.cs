// Stand-in for the game engine (UnityEngine): plain sphere physics with no gravity, no drag and no
// rotation. Not the engine; a plain replacement so that the game's scripts run here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        /// <summary>Mass 1: a force changes the velocity by force times the step, an impulse at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
        }

        /// <summary>
        /// upwardsModifier is ignored here. Unity treats the explosion as centred that far below
        /// its position when it works out the direction of the force.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance <= explosionRadius) AddForce(away.normalized * explosionForce * (1 - distance / explosionRadius), mode);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
    }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Rigidbody rigidbody;
        public Transform transform;
    }

    public static class Physics
    {
        internal static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        const float Slop = 0.001f;

        static List<SphereCollider> All() => Host.objects.SelectMany(g => g.components.OfType<SphereCollider>()).ToList();

        /// <summary>Moves the bodies, then sends the enter, stay and exit messages of every touching pair.</summary>
        internal static void Step()
        {
            foreach (var body in Host.objects.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
            var all = All();
            var bodies = all.Select(c => c.attachedRigidbody).ToList();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i], b = all[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra == rb) continue;
                    var gap = b.transform.position - a.transform.position;
                    float reach = a.WorldRadius + b.WorldRadius;
                    if (gap.magnitude > reach + Slop) continue;
                    now.Add((a, b));
                    if (!a.isTrigger && !b.isTrigger) Separate(ra, rb, gap, reach);
                    Send(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
                }
            foreach (var (a, b) in touching.ToList())
                if (!now.Contains((a, b)) && a && b) Send(a, b, "Exit");
            touching = now;
        }

        static void Separate(Rigidbody ra, Rigidbody rb, Vector3 gap, float reach)
        {
            bool ma = ra && !ra.isKinematic, mb = rb && !rb.isKinematic;
            if (!ma && !mb) return;
            float distance = gap.magnitude, share = ma && mb ? 0.5f : ma ? 1 : 0;
            var n = distance > 0 ? gap / distance : new Vector3(0, 1, 0);
            if (ma) ra.transform.position -= n * (reach - distance) * share;
            if (mb) rb.transform.position += n * (reach - distance) * (1 - share);
            float closing = Vector3.Dot((ma ? ra.velocity : Vector3.zero) - (mb ? rb.velocity : Vector3.zero), n);
            if (closing <= 0) return;
            if (ma) ra.velocity -= n * closing * share;
            if (mb) rb.velocity += n * closing * (1 - share);
        }

        static void Send(SphereCollider a, SphereCollider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase, b);
                b.gameObject.SendMessage("OnTrigger" + phase, a);
                return;
            }
            var point = a.transform.position + (b.transform.position - a.transform.position).normalized * a.WorldRadius;
            a.gameObject.SendMessage("OnCollision" + phase, Hit(b, point));
            b.gameObject.SendMessage("OnCollision" + phase, Hit(a, point));
        }

        static Collision Hit(Collider other, Vector3 point)
            => new Collision { gameObject = (other.attachedRigidbody ?? (Component)other).gameObject, contacts = new[] { new ContactPoint { point = point } } };

        public static Collider[] OverlapSphere(Vector3 position, float radius)
            => All().Where(c => (c.transform.position - position).magnitude <= radius + c.WorldRadius).ToArray();

        /// <summary>The nearest solid collider that the ray enters from outside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            var dir = direction.normalized;
            // Triggers are always skipped here. Unity's Raycast hits trigger colliders by default,
            // unless Physics.queriesHitTriggers is turned off.
            foreach (var c in All().Where(c => !c.isTrigger))
            {
                var from = origin - c.transform.position;
                float r = c.WorldRadius, along = Vector3.Dot(from, dir), disc = along * along - Vector3.Dot(from, from) + r * r;
                if (from.magnitude <= r || disc < 0) continue;
                float t = -along - (float)Math.Sqrt(disc);
                if (t < 0 || t >= best) continue;
                best = t;
                var body = c.attachedRigidbody;
                hitInfo = new RaycastHit { point = origin + dir * t, rigidbody = body, transform = body ? body.transform : c.transform };
            }
            return best < float.MaxValue;
        }
    }
}
