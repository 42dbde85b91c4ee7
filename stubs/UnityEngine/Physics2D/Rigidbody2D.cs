// Stand-in for UnityEngine.Rigidbody2D and its enums: velocity, gravity scale, body type, mass, constraints,
// AddForce; moved by the physics step (Physics2D.cs).
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7
    }

    public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }

    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component
    {
        RigidbodyType2D type = RigidbodyType2D.Dynamic;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public RigidbodyConstraints2D constraints { get; set; }
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }

        public RigidbodyType2D bodyType
        {
            get { return type; }
            set
            {
                type = value;
                if (value == RigidbodyType2D.Static) velocity = Vector2.zero;
            }
        }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (type != RigidbodyType2D.Dynamic) return;
            Vector2 change = force / mass;
            // Unity holds a Force until the next physics step, but this stub changes velocity at
            // once by force / mass * fixedDeltaTime: 10 on mass 2 at 0.02 s adds 0.1.
            if (mode == ForceMode2D.Force) change = change * Time.fixedDeltaTime;
            velocity = velocity + change;
        }
    }
}
