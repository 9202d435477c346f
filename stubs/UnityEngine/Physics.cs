// Stand-in for the game engine, which cannot run here: plain physics with boxes on the world's
// axes, falling bodies, ray casts and cameras. The frame loop in Engine.cs moves bodies and sends
// the trigger messages.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box: a centre and a size on the world's axes; its object's rotation is ignored.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();

        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;

        internal bool Overlaps(Collider o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationZ = 64 }

    /// <summary>Falls at 9.81 m/s² when it uses gravity and is not kinematic, until its box rests on y = 0.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal float speed;

        internal void Fall(float dt)
        {
            if (isKinematic || !useGravity) { speed = 0; return; }
            Collider box = GetComponent<Collider>();
            float rest = box == null ? 0 : box.size.y / 2 - box.center.y;
            Vector3 p = transform.position;
            speed += 9.81f * dt;
            p.y = Math.Max(p.y - speed * dt, rest);
            if (p.y == rest) speed = 0;
            transform.position = p;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1 / direction.magnitude); }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>Finds the nearest box that the ray meets within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Engine.Live<Collider>())
            {
                float near = 0, far = best;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = c.min[i], hi = c.max[i];
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (o < lo || o > hi) far = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    best = near;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main =>
            Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        /// <summary>From the camera through the screen point; the screen's centre is straight ahead, 60 degrees high.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float k = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
            Vector3 through = new Vector3((pos.x - Screen.width / 2f) * k, (pos.y - Screen.height / 2f) * k, 1);
            return new Ray(transform.position, transform.rotation * through);
        }

        internal override void Switched() => Engine.Print(gameObject.name + " camera " + (enabled ? "on" : "off"));
    }
}
