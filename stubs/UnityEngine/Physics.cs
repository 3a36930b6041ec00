// Stand-in for Unity's physics types. Nothing is simulated: CharacterController.Move moves the
// transform, queries test against the colliders' boxes, and the host reports contacts
// (OnTriggerEnter, OnCollisionEnter) where the engine would.
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum RigidbodyConstraints { None = 0 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>Half the size of the collider's box around its transform (set by the host).</summary>
        public Vector3 extents { get; set; } = new Vector3(0.5f, 0.5f, 0.5f);

        internal bool Live { get { return !m_Destroyed && enabled && gameObject.activeInHierarchy; } }
        internal Vector3 Closest(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(Mathf.Clamp(point.x, c.x - extents.x, c.x + extents.x),
                Mathf.Clamp(point.y, c.y - extents.y, c.y + extents.y), Mathf.Clamp(point.z, c.z - extents.z, c.z + extents.z));
        }
    }

    public class CharacterController : Collider
    {
        public float height { get; set; } = 2f;
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Joint : Component { }
    public class ConfigurableJoint : Joint { }
    public class CharacterJoint : Joint { }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
    }

    /// <summary>A contact the host reports to OnCollisionEnter.</summary>
    public class Collision
    {
        public Collision(Collider other, Vector3 relativeVelocity)
        {
            collider = other;
            this.relativeVelocity = relativeVelocity;
            // The one contact point is the other collider's position, not a point where the
            // surfaces touch as in Unity.
            contacts = new[] { new ContactPoint { point = other.transform.position } };
        }
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.GetComponent<Rigidbody>(); } }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>The nearest collider box that the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float best = float.MaxValue;
            // Every live collider is tested, triggers and every layer included, with no distance
            // limit. Unity's overload skips the Ignore Raycast layer.
            foreach (Collider c in EngineHost.SceneObjects().OfType<Collider>().Where(c => c.Live))
            {
                Vector3 min = c.transform.position - c.extents, max = c.transform.position + c.extents;
                // The entry distance starts at zero, so a ray whose origin lies inside a box hits
                // it at the origin. Unity's Raycast does not report colliders the ray starts
                // inside.
                float near = 0f, far = float.MaxValue;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Mathf.Abs(d) < 1e-6f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * near };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return EngineHost.SceneObjects().OfType<Collider>().Any(c => c.Live
                && (layerMask & (1 << c.gameObject.layer)) != 0
                && !(c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)
                && (c.Closest(position) - position).sqrMagnitude <= radius * radius);
        }
    }
}
