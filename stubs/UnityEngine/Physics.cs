// Plain stand-in for Unity (UnityEngine): rigidbodies and world-aligned box colliders, with no
// collision response. Engine.Frame steps them. Not Unity itself.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force, Acceleration, Impulse, VelocityChange
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
            {
                return;
            }
            switch (mode)
            {
                case ForceMode.Force:
                    // Unity scales Force by Time.fixedDeltaTime and applies the change at the next
                    // physics step; this stub always uses 0.02 and changes velocity at once.
                    velocity += force * (0.02f / mass);
                    break;
                case ForceMode.Acceleration:
                    velocity += force * 0.02f;
                    break;
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                default:
                    velocity += force;
                    break;
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
    }
}
