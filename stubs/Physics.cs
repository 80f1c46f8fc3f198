// Stand-in for Unity's physics, not Unity itself: no simulation. Casts see one flat ground at y = 0
// (a cast downward from above it hits it; nothing else is hit; masks are ignored). Nothing falls or
// touches by itself: the host delivers touches with SendMessage.
namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            return SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = new RaycastHit { point = new Vector3(origin.x, 0, origin.z) };
            return direction.y < 0 && origin.y >= 0 && origin.y - radius <= maxDistance;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; private set; }
    }
}
