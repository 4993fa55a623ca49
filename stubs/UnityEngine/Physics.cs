// Stand-in for the Unity engine: the physics components keep their state only. Physics is the
// engine's and is not simulated; velocity, wheel rpm and the ground are what the driver sets.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public float mass = 1f;
        public void AddForce(Vector3 force) { }
    }

    public class Collider : Component { }

    public struct WheelHit
    {
        public Collider collider;
    }

    public class WheelCollider : Collider
    {
        internal Collider ground;
        public float motorTorque, brakeTorque, steerAngle;
        public float radius = 0.5f;
        public float rpm { get; internal set; }

        // True while the wheel stands on something.
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit { collider = ground };
            return ground;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }
}
