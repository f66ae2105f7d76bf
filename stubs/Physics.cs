// Stand-in for Unity's physics (UnityEngine): sphere colliders on layers, ray and sphere casts with a
// layer mask, OnTriggerEnter when a trigger starts to overlap another collider, and Rigidbody.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public void MoveRotation(Quaternion rot) { rotation = rot; }
    }

    public static class Physics
    {
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>
        /// Only sphere colliders are gathered, so casts and triggers here ignore every other shape,
        /// while Unity also tests box, capsule, mesh and other colliders.
        /// </summary>
        static List<SphereCollider> Colliders()
        {
            var list = new List<SphereCollider>();
            foreach (GameObject go in Engine.All())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is SphereCollider s && !s.destroyed) list.Add(s);
            return list;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>The nearest collider on the mask that the swept sphere meets; a cast that starts
        /// inside a collider does not hit it.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (SphereCollider s in Colliders())
            {
                if ((layerMask & (1 << s.gameObject.layer)) == 0) continue;
                Vector3 oc = origin - s.worldCenter;
                float r = s.radius + radius, b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - r * r;
                if (c <= 0f || b * b - c < 0f) continue;
                float t = -b - (float)Math.Sqrt(b * b - c);
                if (t < 0f || t > maxDistance || t >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = s, distance = t, point = origin + d * t };
            }
            return hitInfo.collider != null;
        }

        internal static void Triggers()
        {
            List<SphereCollider> all = Colliders();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            foreach (SphereCollider a in all)
                if (a.isTrigger)
                    foreach (SphereCollider b in all)
                        if (b.gameObject != a.gameObject && Vector3.Distance(a.worldCenter, b.worldCenter) < a.radius + b.radius)
                        {
                            now.Add((a, b));
                            if (touching.Contains((a, b))) continue;
                            // Here OnTriggerEnter goes only to the trigger's own object and needs
                            // no Rigidbody, and no Stay or Exit calls exist; Unity also sends it
                            // to the other collider's object, requires a Rigidbody on one of the
                            // two and sends OnTriggerStay and OnTriggerExit.
                            foreach (Component c in a.gameObject.components.ToArray())
                                if (c is MonoBehaviour m && !m.Gone) Engine.Call(m, "OnTriggerEnter", b);
                        }
            touching = now;
        }
    }
}
