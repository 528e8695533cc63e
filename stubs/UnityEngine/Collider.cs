// Stand-in for Unity's engine (UnityEngine): colliders (box hit areas), renderers, mesh filters and collisions.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// World AABB of a local box under this transform.
		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			var b = new Bounds(t.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + new Vector3(
					((i & 1) == 0 ? -0.5f : 0.5f) * size.x, ((i & 2) == 0 ? -0.5f : 0.5f) * size.y, ((i & 4) == 0 ? -0.5f : 0.5f) * size.z)));
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds { get { return WorldBox(transform, center, size); } }

		// Distance along the ray to the box (taken in local space, where it is axis aligned); no hit from inside.
		internal bool Intersect(Ray ray, out float distance)
		{
			Vector3 dir = ray.direction.normalized;
			Vector3 o3 = transform.InverseTransformPoint(ray.origin);
			Vector3 d3 = transform.InverseTransformPoint(ray.origin + dir) - o3;
			float[] o = { o3.x, o3.y, o3.z }, d = { d3.x, d3.y, d3.z }, c = { center.x, center.y, center.z }, s = { size.x, size.y, size.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int a = 0; a < 3; a++)
			{
				float lo = c[a] - Mathf.Abs(s[a]) / 2, hi = c[a] + Mathf.Abs(s[a]) / 2;
				if (d[a] == 0) { if (o[a] < lo || o[a] > hi) { distance = 0; return false; } continue; }
				float t1 = (lo - o[a]) / d[a], t2 = (hi - o[a]) / d[a];
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
				tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
			}
			distance = tmin;
			return tmin <= tmax && tmin >= 0;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;

		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		public Material sharedMaterial { get { return material; } set { mat = value; } }
		// No meshes here: the bounds are those of a unit box under the transform.
		public Bounds bounds { get { return Collider.WorldBox(transform, Vector3.zero, Vector3.one); } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Collision
	{
		// The object hit (set by whoever reports the collision).
		public GameObject gameObject;
	}
}
