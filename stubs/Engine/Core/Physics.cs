// Stand-in for the engine's physics, kept plain but solid. Each enabled collider of an active object
// that is not a trigger is a box: the unit cube at its object's position scaled by its scale, rotation
// ignored (the engine's cube primitive with its box collider). Casts go straight down and hit the
// nearest box top below their origin. A Rigidbody keeps its velocity, gathers forces until the next
// physics step (divided by its mass) and, when not kinematic, moves by its velocity under
// Physics.gravity; moving down through a box's top it stands on it, and on landing both get
// OnCollisionEnter. Other touches and triggers come from the console player's commands.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>The boxes of the enabled colliders of active objects, triggers too when asked.</summary>
        static IEnumerable<(Collider collider, Vector3 min, Vector3 max)> Boxes(bool triggers)
        {
            foreach (Collider c in Engine.FindObjects(typeof(Collider), false))
            {
                if (!c.enabled || (c.isTrigger && !triggers)) continue;
                var s = c.transform.lossyScale;
                var half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
                yield return (c, c.transform.position - half, c.transform.position + half);
            }
        }

        /// <summary>The nearest box top below the origin whose x and z (widened by the radius) hold it, within the distance.</summary>
        static bool CastDown(Vector3 origin, float radius, out RaycastHit hitInfo, float maxDistance, bool triggers)
        {
            hitInfo = default;
            bool found = false;
            foreach (var (c, min, max) in Boxes(triggers))
            {
                if (max.y > origin.y || origin.x < min.x - radius || origin.x > max.x + radius || origin.z < min.z - radius || origin.z > max.z + radius)
                    continue;
                float distance = Math.Max(0f, origin.y - radius - max.y);
                if (distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { distance = distance, normal = Vector3.up, collider = c };
                found = true;
            }
            return found;
        }

        // The game casts straight down only. A ray hits triggers too, as the engine's default query does.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            CastDown(origin, 0f, out hitInfo, maxDistance, true);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask, QueryTriggerInteraction queryTriggerInteraction) =>
            CastDown(origin, radius, out hitInfo, maxDistance, queryTriggerInteraction != QueryTriggerInteraction.Ignore);

        /// <summary>
        /// Stops a body that moved down through a box's top with its x and z over the box on that top;
        /// when it lands (not while it stays) both get OnCollisionEnter.
        /// </summary>
        internal static void Land(Rigidbody body, Vector3 from)
        {
            var own = body.GetComponent<Collider>();
            Collider landed = null;
            if (own != null && own.enabled && !own.isTrigger && body.velocity.y <= 0)
            {
                var t = body.transform;
                var at = t.position;
                float scaleY = Math.Abs(t.lossyScale.y);
                float half = own is CapsuleCollider capsule ? capsule.height * 0.5f * scaleY : 0.5f * scaleY;
                float top = float.NegativeInfinity;
                foreach (var (c, min, max) in Boxes(false))
                {
                    if (c.gameObject == body.gameObject || at.x < min.x || at.x > max.x || at.z < min.z || at.z > max.z) continue;
                    if (from.y - half >= max.y - 1e-3f && at.y - half <= max.y && max.y > top) { top = max.y; landed = c; }
                }
                if (landed != null)
                {
                    t.position = new Vector3(at.x, top + half, at.z);
                    body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
                }
            }
            var before = body.standingOn;
            body.standingOn = landed;
            if (landed != null && landed != before) Engine.Collide(body.gameObject, landed.gameObject);
        }
    }

    public struct RaycastHit
    {
        public float distance { get; set; }
        public Vector3 normal { get; set; }
        public Collider collider { get; set; }
    }

    public class Rigidbody : Component
    {
        Vector3 gathered;
        internal Collider standingOn;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            // Gathered until the next physics step: a force acts over the step, an impulse at once, both
            // divided by the mass; a velocity change as it is.
            gathered += mode == ForceMode.Force ? force * (Time.fixedDeltaTime / mass) : mode == ForceMode.Impulse ? force / mass : force;
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);

        public void Sleep() { }

        internal void Step(float dt)
        {
            if (isKinematic || destroyed) { gathered = Vector3.zero; return; }
            velocity += gathered;
            gathered = Vector3.zero;
            if (useGravity) velocity += Physics.gravity * dt;
            var from = transform.position;
            transform.position += velocity * dt;
            Physics.Land(this, from);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Collider collider => gameObject.GetComponent<Collider>();
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    }
}
