// Stand-in for Unity's Camera and 2D physics (Physics2D, colliders, Rigidbody2D): screen, world and
// viewport map 1:1 onto a 1080x1920 screen, and a raycast is a point test against collider rectangles.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        const float Width = 1080f, Height = 1920f;
        static Camera main_;

        // One shared camera on a GameObject "Main Camera", made again if its scene was unloaded.
        public static Camera main
        {
            get
            {
                if (main_ == null)
                    main_ = new GameObject("Main Camera").AddComponent<Camera>();
                return main_;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;

        public Vector3 ViewportToWorldPoint(Vector3 position) => new Vector3(position.x * Width, position.y * Height, position.z);

        public Vector3 WorldToViewportPoint(Vector3 position) => new Vector3(position.x / Width, position.y / Height, position.z);
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(100f, 100f);

        // The collider's rectangle: this size, centred on transform.position.
        public Vector2 size { get => m_Size; set => m_Size = value; }

        internal bool Contains(Vector2 p)
        {
            Vector3 c = transform.position;
            return System.Math.Abs(p.x - c.x) <= m_Size.x / 2f && System.Math.Abs(p.y - c.y) <= m_Size.y / 2f;
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public float gravityScale { get; set; } = 1f;

        // Nothing moves: no physics simulation runs.
        public void AddForce(Vector2 force) { }
    }

    public struct RaycastHit2D
    {
        internal RaycastHit2D(Collider2D collider) { this.collider = collider; }

        public Collider2D collider { get; }

        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction);
            return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => RaycastAll(origin, direction, float.PositiveInfinity);

        // Every enabled BoxCollider2D on an active object whose rectangle holds origin, topmost
        // first (later in the hierarchy's depth-first order = drawn later). Direction and distance are ignored.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            return Resources.FindObjectsOfTypeAll<BoxCollider2D>()
                .Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy && c.Contains(origin))
                .OrderByDescending(c => HierarchyPath(c.transform), new PathComparer())
                .Select(c => new RaycastHit2D(c))
                .ToArray();
        }

        static List<int> HierarchyPath(Transform t)
        {
            var path = new List<int>();
            for (; t != null; t = t.parent)
                path.Insert(0, t.GetSiblingIndex());
            return path;
        }

        class PathComparer : IComparer<List<int>>
        {
            public int Compare(List<int> a, List<int> b)
            {
                for (int i = 0; i < a.Count && i < b.Count; i++)
                    if (a[i] != b[i]) return a[i].CompareTo(b[i]);
                return a.Count.CompareTo(b.Count);
            }
        }
    }
}
