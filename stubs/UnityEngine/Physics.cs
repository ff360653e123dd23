// Stand-in for Unity's physics and navigation, kept plain: every collider is a sphere at its
// transform, and an agent walks straight toward its destination.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float nearest = float.MaxValue;
            foreach (Collider c in PlayerLoop.Live<Collider>())
            {
                if (c.isTrigger)
                    continue;
                Vector3 oc = c.transform.position - origin;
                float along = Vector3.Dot(oc, dir);
                float off = Vector3.Dot(oc, oc) - along * along;
                if (off > c.radius * c.radius)
                    continue;
                float half = (float)Math.Sqrt(c.radius * c.radius - off);
                float t = along - half >= 0 ? along - half : along + half;
                if (t >= 0 && t < nearest)
                {
                    nearest = t;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        internal Vector3 destination;
        internal bool moving;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            return true;
        }

        public void Stop() { moving = false; }
        public void Stop(bool stopUpdates) { moving = false; }

        internal void Walk(float deltaTime)
        {
            Vector3 way = destination - transform.position;
            float left = way.magnitude - stoppingDistance;
            if (moving && left > 0)
                transform.position = transform.position + way.normalized * Math.Min(speed * deltaTime, left);
        }
    }
}
