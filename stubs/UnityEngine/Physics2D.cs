// Stand-in for Unity's 2D physics queries: colliders as boxes or circles in world units, and the point
// overlap a screen tap uses; layer masks as bit sets of GameObject.layer.
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        protected Vector2 Center => (Vector2)transform.position + new Vector2(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y);
        public abstract bool OverlapPoint(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override bool OverlapPoint(Vector2 point)
        {
            var s = transform.lossyScale;
            var d = point - Center;
            return Mathf.Abs(d.x) <= Mathf.Abs(size.x * s.x) / 2 && Mathf.Abs(d.y) <= Mathf.Abs(size.y * s.y) / 2;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override bool OverlapPoint(Vector2 point) => (point - Center).magnitude <= radius * Mathf.Abs(transform.lossyScale.x);
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        /// <summary>The enabled colliders of active objects on the mask's layers that contain the point.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point)).ToArray();
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => OverlapPointAll(point, layerMask).FirstOrDefault();
    }
}
