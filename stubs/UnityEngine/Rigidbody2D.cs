// Stand-in for UnityEngine.Rigidbody2D (Unity is not here): velocity, gravity, forces, constraints, sleep.
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0 }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        [NonSerialized] Vector2 v;
        [NonSerialized] bool sleeping;

        // Like Box2D, a non-zero velocity wakes the body; zero does not.
        public Vector2 velocity
        {
            get => v;
            set { v = value; if (value.x != 0 || value.y != 0) sleeping = false; }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Velocity changes at once by force times the fixed step, as for a mass of 1, and the
            // mode is ignored; Unity divides by the body's mass and applies the force during the
            // next physics step.
            float k = Time.fixedDeltaTime;
            v = new Vector2(v.x + force.x * k, v.y + force.y * k);
            sleeping = false;
        }

        public void Sleep() => sleeping = true;
        public void WakeUp() => sleeping = false;
        public bool IsSleeping() => sleeping;

        internal void Step(float dt)
        {
            if (sleeping) return;
            v = new Vector2(v.x + Physics2D.gravity.x * gravityScale * dt, v.y + Physics2D.gravity.y * gravityScale * dt);
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
        }
    }
}
