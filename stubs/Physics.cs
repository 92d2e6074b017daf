// Stand-in for the Unity engine, not Unity: box colliders and bodies that move by their velocity,
// with no gravity and no collision response.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    /// <summary>An axis-aligned box of size world units, centred on the object.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1f, 1f);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) <= (size.x + other.size.x) / 2f
                && System.Math.Abs(a.y - b.y) <= (size.y + other.size.y) / 2f;
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) => gameObject = other.gameObject;
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    /// <summary>A body of mass 1: an impulse adds to the velocity.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
        }
    }
}
