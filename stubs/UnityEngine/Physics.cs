// Stand-in for the Unity engine: plain physics (bodies under gravity, box and sphere colliders
// as axis-aligned boxes, trigger and collision messages, raycasts) and cameras.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true;
        public Vector3 velocity, angularVelocity;
        internal bool sleeping;
        private bool kinematic;
        internal readonly HashSet<Collider> touching = new HashSet<Collider>();

        /// <summary>Turning a body kinematic stops it.</summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; }
        }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void Sleep() { sleeping = true; }

        /// <summary>A kinematic body takes no force.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (kinematic) return;
            sleeping = false;
            velocity += mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime / mass;
        }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

        /// <summary>
        /// Torque is divided by mass instead of the inertia tensor, and Step never turns angular
        /// velocity into rotation, unlike Unity.
        /// </summary>
        public void AddTorque(Vector3 torque) { if (kinematic) return; sleeping = false; angularVelocity += torque * Time.fixedDeltaTime / mass; }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2 * radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Transform transform;
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject g in EngineHost.Objects())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }

        /// <summary>Moves each awake body; a new overlap sends the trigger or collision messages.</summary>
        internal static void Step(float dt)
        {
            foreach (GameObject g in EngineHost.Objects())
            {
                Rigidbody body = g.rigidbody;
                if (body == null || !g.activeInHierarchy || body.isKinematic || body.sleeping) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                Vector3 move = body.velocity * dt;
                int steps = (int)Mathf.Max(1, move.magnitude / 0.05f + 1);
                for (int i = 0; i < steps && !body.isKinematic && !body.sleeping && body.velocity != Vector3.zero; i++)
                {
                    g.transform.position += move / steps;
                    Touch(body);
                }
            }
        }

        private static void Touch(Rigidbody body)
        {
            Collider own = body.collider;
            if (own == null || !own.enabled) return;
            Bounds b = own.bounds;
            var now = new HashSet<Collider>();
            foreach (Collider other in Colliders())
                if (other.gameObject != body.gameObject && other.bounds.Intersects(b)) now.Add(other);
            // Only the enter messages are sent, so no Stay or Exit message follows while the
            // overlap lasts or when it ends, unlike Unity.
            foreach (Collider other in now)
            {
                if (body.touching.Contains(other)) continue;
                if (own.isTrigger || other.isTrigger)
                {
                    EngineHost.Send(own.gameObject, "OnTriggerEnter", other, true, false);
                    EngineHost.Send(other.gameObject, "OnTriggerEnter", own, true, false);
                }
                else
                {
                    var contact = new[] { new ContactPoint { point = body.transform.position } };
                    // A solid contact only stops this body, without pushing the two apart or
                    // bouncing, unlike Unity's contact response.
                    body.velocity = body.angularVelocity = Vector3.zero;
                    EngineHost.Send(own.gameObject, "OnCollisionEnter", new Collision { transform = other.transform, collider = other, contacts = contact }, true, false);
                    EngineHost.Send(other.gameObject, "OnCollisionEnter", new Collision { transform = own.transform, collider = own, contacts = contact }, true, false);
                }
            }
            body.touching.Clear();
            body.touching.UnionWith(now);
        }

        /// <summary>
        /// Every layer is tested here, whereas Unity's default mask leaves out the Ignore Raycast
        /// layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, -1); }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d = Enter(ray, c.bounds);
                if (d >= 0 && d <= distance && d < hit.distance)
                    hit = new RaycastHit { transform = c.transform, collider = c, distance = d, point = ray.GetPoint(d) };
            }
            return hit.collider != null;
        }

        /// <summary>Distance along the ray to the box, or -1 when it misses.</summary>
        private static float Enter(Ray r, Bounds b)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            // A ray that starts inside a box hits it at distance 0, unlike Unity, where a collider
            // containing the ray's origin is not hit.
            return near <= far ? near : -1;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public bool isOrthoGraphic { get { return orthographic; } }

        /// <summary>The enabled camera named "Main Camera", else the first enabled one.</summary>
        public static Camera main
        {
            get
            {
                Camera[] all = (Camera[])FindSceneObjectsOfType(typeof(Camera));
                // Matches the name "Main Camera" and then falls back to any enabled camera, unlike
                // Unity, which returns the first enabled camera tagged MainCamera and null when
                // there is none.
                foreach (Camera c in all) if (c.enabled && c.name == "Main Camera") return c;
                foreach (Camera c in all) if (c.enabled) return c;
                return null;
            }
        }

        private float Aspect { get { return (float)Screen.width / Screen.height; } }

        private Vector2 Half { get { float h = orthographic ? orthographicSize : Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); return new Vector2(h * Aspect, h); } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            float sx = (p.x / Screen.width * 2 - 1) * Half.x, sy = (p.y / Screen.height * 2 - 1) * Half.y;
            if (orthographic) return new Ray(transform.position + transform.right * sx + transform.up * sy, transform.forward);
            return new Ray(transform.position, transform.forward + transform.right * sx + transform.up * sy);
        }

        /// <summary>Screen pixels of a world point; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float depth = orthographic ? 1 : v.z;
            return new Vector3((v.x / depth / Half.x + 1) / 2 * Screen.width, (v.y / depth / Half.y + 1) / 2 * Screen.height, v.z);
        }
    }
}
