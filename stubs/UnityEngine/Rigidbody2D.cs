// Stand-in for UnityEngine.Rigidbody2D (Unity is not here): velocity, gravity, forces, constraints, sleep.
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;
        public bool simulated = true;
        [NonSerialized] Vector2 v;
        [NonSerialized] float av;
        [NonSerialized] bool sleeping;

        // Like Box2D, a non-zero velocity wakes the body; zero does not.
        public Vector2 velocity
        {
            get => v;
            set { v = value; if (value.x != 0 || value.y != 0) sleeping = false; }
        }

        public float angularVelocity
        {
            get => av;
            set { av = value; if (value != 0) sleeping = false; }
        }

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            float k = (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1) / mass;
            v = new Vector2(v.x + force.x * k, v.y + force.y * k);
            sleeping = false;
        }

        public void Sleep() => sleeping = true;
        public void WakeUp() => sleeping = false;
        public bool IsSleeping() => sleeping;
        public bool IsAwake() => !sleeping;

        internal void Step(float dt)
        {
            if (!simulated || sleeping || bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic)
                v = new Vector2(v.x + Physics2D.gravity.x * gravityScale * dt, v.y + Physics2D.gravity.y * gravityScale * dt);
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) av = 0;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
            if (av != 0)
            {
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, e.z + av * dt);
            }
        }
    }
}
