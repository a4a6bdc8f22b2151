// Stand-in for Unity's 2D physics: bodies keep a velocity and move by it each frame. There is no
// gravity and no collision detection; the host delivers contacts (World.Touch). Not the real engine.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force * (mode == ForceMode2D.Impulse ? 1 / mass : World.step / mass);
        }

        internal override void Tick()
        {
            transform.position += (Vector3)(velocity * World.step);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }
}
