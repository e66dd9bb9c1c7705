// Stand-ins for UnityEngine's physics components with a small simulation run in each fixed step:
// Rigidbody (gravity, drag, forces, integration onto the Transform), the colliders (world bounds
// as axis-aligned boxes), Collision and ContactPoint. Overlapping enabled colliders of active
// objects, where one is a trigger or has a Rigidbody, raise OnTriggerEnter/Stay/Exit (when either
// is a trigger) or OnCollisionEnter/Stay/Exit on both objects; colliders of one Rigidbody, or
// without bodies on one object and its parents, never meet. A non-kinematic body touching a
// solid collider is pushed out along the shallowest axis and loses its velocity into it, keeping a
// little bounce for fast hits, so a ball can come to rest on a ground box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public class Rigidbody : Component
    {
        // Unity's default cap on angular speed, in radians per second.
        private const float MaxAngularVelocity = 7f;
        private Vector3 forceSum;
        private Vector3 accelerationSum;
        private Vector3 torqueSum;

        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float mass { get; set; } = 1f;

        public float drag { get; set; }

        public bool isKinematic { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    forceSum += force;
                    break;
                case ForceMode.Acceleration:
                    accelerationSum += force;
                    break;
                case ForceMode.Impulse:
                    velocity += force / Mass;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
            }
        }

        // Torque as a force about the centre; the body is treated as a unit-radius sphere of its mass.
        public void AddTorque(Vector3 torque)
        {
            torqueSum += torque;
        }

        private float Mass
        {
            get { return mass > 1e-6f ? mass : 1e-6f; }
        }

        internal void Integrate(float dt)
        {
            if (isKinematic)
            {
                forceSum = accelerationSum = torqueSum = Vector3.zero;
                return;
            }
            Vector3 v = velocity + (forceSum / Mass + accelerationSum) * dt;
            // Every non-kinematic body gets gravity, and that gravity is fixed; this stub has no
            // counterpart to Unity's useGravity switch or settable Physics.gravity.
            v += PhysicsWorld.Gravity * dt;
            v *= Math.Max(0f, 1f - drag * dt);
            velocity = v;
            Vector3 w = angularVelocity + torqueSum / (0.4f * Mass) * dt;
            // Angular damping is fixed at Unity's default angularDrag of 0.05, and this stub has
            // no property to change it.
            w *= Math.Max(0f, 1f - 0.05f * dt);
            if (w.magnitude > MaxAngularVelocity)
            {
                w = w.normalized * MaxAngularVelocity;
            }
            angularVelocity = w;
            forceSum = accelerationSum = torqueSum = Vector3.zero;
            transform.position += velocity * dt;
            float angle = w.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f)
            {
                transform.rotation = Quaternion.AngleAxis(angle, w) * transform.rotation;
            }
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            Rigidbody other = (Rigidbody)source;
            velocity = other.velocity;
            angularVelocity = other.angularVelocity;
            mass = other.mass;
            drag = other.drag;
            isKinematic = other.isKinematic;
        }
    }

    public abstract class Collider : Component
    {
        private static int nextId;
        internal readonly int id = ++nextId;

        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        // The Rigidbody on this object or the nearest parent that has one.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        // The world-space box around the collider.
        public Bounds bounds
        {
            // Contacts use this world-aligned box for every collider shape, so rotated boxes,
            // spheres and capsules collide as their larger enclosing boxes, unlike Unity's exact
            // shapes.
            get
            {
                LocalBox(out Vector3 min, out Vector3 max);
                Vector3 worldMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 worldMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
                    Vector3 p = transform.TransformPoint(corner);
                    worldMin = new Vector3(Math.Min(worldMin.x, p.x), Math.Min(worldMin.y, p.y), Math.Min(worldMin.z, p.z));
                    worldMax = new Vector3(Math.Max(worldMax.x, p.x), Math.Max(worldMax.y, p.y), Math.Max(worldMax.z, p.z));
                }
                return Bounds.FromMinMax(worldMin, worldMax);
            }
        }

        internal abstract void LocalBox(out Vector3 min, out Vector3 max);

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            Collider other = (Collider)source;
            enabled = other.enabled;
            isTrigger = other.isTrigger;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 min, out Vector3 max)
        {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            center = ((BoxCollider)source).center;
            size = ((BoxCollider)source).size;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        internal override void LocalBox(out Vector3 min, out Vector3 max)
        {
            Vector3 r = new Vector3(radius, radius, radius);
            min = center - r;
            max = center + r;
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            center = ((SphereCollider)source).center;
            radius = ((SphereCollider)source).radius;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        // The capsule's axis: 0 = X, 1 = Y, 2 = Z.
        public int direction { get; set; } = 1;

        internal override void LocalBox(out Vector3 min, out Vector3 max)
        {
            float half = Math.Max(height * 0.5f, radius);
            Vector3 extent = new Vector3(direction == 0 ? half : radius, direction == 1 ? half : radius, direction == 2 ? half : radius);
            min = center - extent;
            max = center + extent;
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            CapsuleCollider other = (CapsuleCollider)source;
            center = other.center;
            radius = other.radius;
            height = other.height;
            direction = other.direction;
        }
    }

    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            this.point = point;
            this.normal = normal;
            this.thisCollider = thisCollider;
            this.otherCollider = otherCollider;
        }

        public Vector3 point { get; }

        // Points from the other collider towards this one.
        public Vector3 normal { get; }

        public Collider thisCollider { get; }

        public Collider otherCollider { get; }
    }

    // What OnCollisionEnter/Stay/Exit receive: the other object's side of the contact.
    public class Collision
    {
        internal Collision(Collider other, Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            collider = other;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts;
        }

        public Collider collider { get; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Rigidbody rigidbody
        {
            get { return collider.attachedRigidbody; }
        }

        public Transform transform
        {
            get { return rigidbody != null ? rigidbody.transform : collider.transform; }
        }

        public Vector3 relativeVelocity { get; }

        public ContactPoint[] contacts { get; }
    }

    internal static class PhysicsWorld
    {
        internal static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);
        private const float Touching = 0.001f;
        private const float Bounciness = 0.3f;
        private const float RestingSpeed = 1f;

        private static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static void Clear()
        {
            contacts.Clear();
        }

        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c.destroyed)
                    {
                        continue;
                    }
                    if (c is Rigidbody body)
                    {
                        bodies.Add(body);
                    }
                    else if (c is Collider collider && collider.enabled)
                    {
                        colliders.Add(collider);
                    }
                }
            }
            foreach (Rigidbody body in bodies)
            {
                body.Integrate(dt);
            }

            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            List<Action> messages = new List<Action>();
            Rigidbody[] attached = new Rigidbody[colliders.Count];
            Bounds[] boxes = new Bounds[colliders.Count];
            for (int i = 0; i < colliders.Count; i++)
            {
                attached[i] = colliders[i].attachedRigidbody;
                boxes[i] = colliders[i].bounds;
            }
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    Rigidbody bodyA = attached[i];
                    Rigidbody bodyB = attached[j];
                    if (bodyA != null && bodyA == bodyB)
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Two colliders without bodies still raise trigger messages here when one is a
                    // trigger and they sit on separate branches, whereas Unity needs a Rigidbody
                    // on one of them.
                    if (bodyA == null && bodyB == null && (!trigger || SameBranch(a.transform, b.transform)))
                    {
                        continue;
                    }
                    Vector3 velocityA = bodyA != null ? bodyA.velocity : Vector3.zero;
                    Vector3 velocityB = bodyB != null ? bodyB.velocity : Vector3.zero;
                    if (!Overlap(boxes[i], boxes[j], velocityA - velocityB, out Vector3 normal, out float depth, out Vector3 point))
                    {
                        continue;
                    }
                    (Collider, Collider) key = a.id < b.id ? (a, b) : (b, a);
                    bool known = contacts.ContainsKey(key);
                    now[key] = trigger;
                    if (trigger)
                    {
                        string message = known ? "OnTriggerStay" : "OnTriggerEnter";
                        messages.Add(() => SendTrigger(a, b, message));
                        continue;
                    }
                    if (Resolve(bodyA, bodyB, normal, depth))
                    {
                        boxes[i] = a.bounds;
                        boxes[j] = b.bounds;
                    }
                    // Collision messages go out here even when no body in the pair is
                    // non-kinematic, such as a kinematic body against a static collider, where
                    // Unity sends none.
                    string collisionMessage = known ? "OnCollisionStay" : "OnCollisionEnter";
                    // Each contact here carries one point, the centre of the two boxes' overlap,
                    // where Unity may report several points on the true shapes.
                    Collision forA = new Collision(b, velocityA - velocityB, new[] { new ContactPoint(point, normal, a, b) });
                    Collision forB = new Collision(a, velocityB - velocityA, new[] { new ContactPoint(point, Vector3.zero - normal, b, a) });
                    messages.Add(() => SendCollision(a, bodyA, collisionMessage, forA));
                    messages.Add(() => SendCollision(b, bodyB, collisionMessage, forB));
                }
            }
            foreach (KeyValuePair<(Collider, Collider), bool> old in contacts)
            {
                Collider a = old.Key.Item1;
                Collider b = old.Key.Item2;
                if (now.ContainsKey(old.Key) || !colliders.Contains(a) || !colliders.Contains(b))
                {
                    continue;
                }
                if (old.Value)
                {
                    messages.Add(() => SendTrigger(a, b, "OnTriggerExit"));
                }
                else
                {
                    Collision forA = new Collision(b, Vector3.zero, new ContactPoint[0]);
                    Collision forB = new Collision(a, Vector3.zero, new ContactPoint[0]);
                    messages.Add(() => SendCollision(a, a.attachedRigidbody, "OnCollisionExit", forA));
                    messages.Add(() => SendCollision(b, b.attachedRigidbody, "OnCollisionExit", forB));
                }
            }
            contacts = now;
            foreach (Action send in messages)
            {
                send();
            }
        }

        // Colliders without bodies on one object or on an object and its parent belong together.
        private static bool SameBranch(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent)
            {
                if (t == b)
                {
                    return true;
                }
            }
            for (Transform t = b; t != null; t = t.parent)
            {
                if (t == a)
                {
                    return true;
                }
            }
            return false;
        }

        // Overlap of two boxes; the normal is the shallowest axis, pointing from b towards a. When one
        // box lies wholly inside the other, it is the face that a came in by, found from the relative
        // velocity (a's less b's), and the depth takes a back out through that face.
        private static bool Overlap(Bounds a, Bounds b, Vector3 velocity, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            float ox = Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x);
            float oy = Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y);
            float oz = Math.Min(aMax.z, bMax.z) - Math.Max(aMin.z, bMin.z);
            normal = Vector3.up;
            depth = 0f;
            point = Vector3.zero;
            if (ox < -Touching || oy < -Touching || oz < -Touching)
            {
                return false;
            }
            Vector3 delta = a.center - b.center;
            bool inside = ox >= Math.Min(a.size.x, b.size.x) - Touching && oy >= Math.Min(a.size.y, b.size.y) - Touching
                && oz >= Math.Min(a.size.z, b.size.z) - Touching;
            if (inside && velocity != Vector3.zero)
            {
                // Going back along the velocity, a leaves b first through the face it came in by.
                float dx = velocity.x < 0f ? bMax.x - aMin.x : aMax.x - bMin.x;
                float dy = velocity.y < 0f ? bMax.y - aMin.y : aMax.y - bMin.y;
                float dz = velocity.z < 0f ? bMax.z - aMin.z : aMax.z - bMin.z;
                float tx = dx / Math.Abs(velocity.x), ty = dy / Math.Abs(velocity.y), tz = dz / Math.Abs(velocity.z);
                ox = oy = oz = float.MaxValue;
                if (tx <= ty && tx <= tz) ox = dx;
                else if (ty <= tz) oy = dy;
                else oz = dz;
                delta = Vector3.zero - velocity;
            }
            if (ox <= oy && ox <= oz)
            {
                normal = new Vector3(delta.x >= 0f ? 1f : -1f, 0f, 0f);
                depth = ox;
            }
            else if (oy <= oz)
            {
                normal = new Vector3(0f, delta.y >= 0f ? 1f : -1f, 0f);
                depth = oy;
            }
            else
            {
                normal = new Vector3(0f, 0f, delta.z >= 0f ? 1f : -1f);
                depth = oz;
            }
            depth = Math.Max(0f, depth);
            point = new Vector3(
                (Math.Max(aMin.x, bMin.x) + Math.Min(aMax.x, bMax.x)) * 0.5f,
                (Math.Max(aMin.y, bMin.y) + Math.Min(aMax.y, bMax.y)) * 0.5f,
                (Math.Max(aMin.z, bMin.z) + Math.Min(aMax.z, bMax.z)) * 0.5f);
            return true;
        }

        // Pushes the moving bodies apart along the normal and removes their approach speed.
        private static bool Resolve(Rigidbody a, Rigidbody b, Vector3 normal, float depth)
        {
            bool moveA = a != null && !a.isKinematic;
            bool moveB = b != null && !b.isKinematic;
            if (!moveA && !moveB)
            {
                return false;
            }
            // Two dynamic bodies split the push-out evenly whatever their masses, and each
            // velocity is changed on its own, so no momentum passes between them as it would in
            // Unity.
            float shareA = moveA && moveB ? 0.5f : (moveA ? 1f : 0f);
            float shareB = 1f - shareA;
            if (moveA)
            {
                a.transform.position += normal * (depth * shareA);
                a.velocity = Bounce(a.velocity, normal);
            }
            if (moveB)
            {
                b.transform.position -= normal * (depth * shareB);
                b.velocity = Bounce(b.velocity, -normal);
            }
            return true;
        }

        private static Vector3 Bounce(Vector3 velocity, Vector3 normal)
        {
            float into = Vector3.Dot(velocity, normal);
            if (into >= 0f)
            {
                return velocity;
            }
            // Hits faster than 1 unit per second keep 30% of their approach speed and slower ones
            // stop, with no friction along the surface; Unity's default physics material has no
            // bounce and does have friction.
            float keep = -into > RestingSpeed ? Bounciness : 0f;
            return velocity - normal * (into * (1f + keep));
        }

        private static void SendTrigger(Collider a, Collider b, string message)
        {
            SendTo(a, a.attachedRigidbody, message, b);
            SendTo(b, b.attachedRigidbody, message, a);
        }

        private static void SendCollision(Collider self, Rigidbody body, string message, Collision collision)
        {
            SendTo(self, body, message, collision);
        }

        // To the collider's object, and to its Rigidbody's object when that is another one.
        private static void SendTo(Collider self, Rigidbody body, string message, object argument)
        {
            if (self.destroyed)
            {
                return;
            }
            Engine.Deliver(self.gameObject, message, argument, true);
            if (body != null && !body.destroyed && body.gameObject != self.gameObject)
            {
                Engine.Deliver(body.gameObject, message, argument, true);
            }
        }
    }
}
