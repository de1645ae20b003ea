// Stand-in for Unity's 2D physics (Rigidbody2D, BoxCollider2D, overlaps that send
// OnTriggerEnter2D or OnCollisionEnter2D, point raycasts) and 3D raycasts against box colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float gravityScale { get; set; } = 1;
		public Vector2 velocity { get; set; }
		internal float mass = 1;
		internal Vector2 force;
		/// <summary>Adds force / mass × dt to the velocity at the next step.</summary>
		public void AddForce(Vector2 f) => force += f;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }

		/// <summary>The world box around the turned and scaled corners.</summary>
		internal (Vector2 min, Vector2 max) Bounds()
		{
			var xs = new List<float>(); var ys = new List<float>();
			foreach (var sx in new[] { -0.5f, 0.5f })
				foreach (var sy in new[] { -0.5f, 0.5f })
				{
					Vector3 p = transform.TransformPoint(new Vector3(offset.x + sx * size.x, offset.y + sy * size.y, 0));
					xs.Add(p.x); ys.Add(p.y);
				}
			return (new Vector2(xs.Min(), ys.Min()), new Vector2(xs.Max(), ys.Max()));
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform => collider?.transform;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		const float Gravity = 9.81f, Skin = 0.001f;
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		static List<BoxCollider2D> Colliders() => Engine.objects.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();

		static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b) =>
			a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

		/// <summary>Moves the bodies, then sends the messages for boxes that began to overlap; a
		/// falling body that meets a solid box stops on top of it.</summary>
		internal static void Step(float dt)
		{
			foreach (var g in Engine.objects.Where(g => g.activeInHierarchy).ToList())
				foreach (var b in g.components.OfType<Rigidbody2D>())
				{
					b.velocity += new Vector2(0, -Gravity * b.gravityScale * dt) + b.force / b.mass * dt;
					b.force = Vector2.zero;
					g.transform.position += (Vector3)(b.velocity * dt);
				}
			var cols = Colliders();
			var boxes = cols.Select(c => c.Bounds()).ToList();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					BoxCollider2D a = cols[i], b = cols[j];
					if (a.gameObject == b.gameObject || !Overlap(boxes[i], boxes[j])) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger)
					{
						Rest(a, b, boxes[i], boxes[j]);
						(boxes[i], boxes[j]) = (a.Bounds(), b.Bounds());
					}
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					// Only the Enter messages are sent in this stub; Unity also sends the Stay and
					// Exit messages, which no pair here receives.
					if (trigger)
					{
						Engine.Broadcast(a.gameObject, "OnTriggerEnter2D", b);
						Engine.Broadcast(b.gameObject, "OnTriggerEnter2D", a);
					}
					else
					{
						Engine.Broadcast(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
						Engine.Broadcast(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
					}
				}
			touching = now;
		}

		/// <summary>The higher box, if it has a body that is not rising, is set on the lower one's top.</summary>
		static void Rest(BoxCollider2D a, BoxCollider2D b, (Vector2 min, Vector2 max) ba, (Vector2 min, Vector2 max) bb)
		{
			var (top, topBox, lowBox) = ba.min.y + ba.max.y > bb.min.y + bb.max.y ? (a, ba, bb) : (b, bb, ba);
			var body = top.GetComponent<Rigidbody2D>();
			if (body == null || body.velocity.y > 0) return;
			top.transform.position += new Vector3(0, lowBox.max.y - topBox.min.y - Skin, 0);
			body.velocity = Vector2.zero;
		}

		/// <summary>With a zero direction: the collider under the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is never used here: the first enabled box that holds the origin is
			// returned, whereas Unity casts along the direction and can hit colliders away from
			// the origin.
			foreach (var c in Colliders())
			{
				var (min, max) = c.Bounds();
				if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y)
					return new RaycastHit2D { collider = c };
			}
			return default;
		}
	}

	public class Collider : Component { }

	/// <summary>A 1×1×1 box scaled by the object; a box of zero depth is still hit.</summary>
	public class BoxCollider : Collider
	{
		internal Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = maxDistance;
			foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
				foreach (var c in g.components.OfType<BoxCollider>())
				{
					// Only BoxCollider is tested, as the axis-aligned box between two transformed
					// corners, so a turned box is hit as that larger box rather than as in Unity,
					// which tests the turned box itself.
					Vector3 a = c.transform.TransformPoint(c.size * -0.5f), b = c.transform.TransformPoint(c.size * 0.5f);
					float near = 0, far = best;
					bool hit = true;
					for (int k = 0; k < 3 && hit; k++)
					{
						float o = k == 0 ? ray.origin.x : k == 1 ? ray.origin.y : ray.origin.z;
						float d = k == 0 ? ray.direction.x : k == 1 ? ray.direction.y : ray.direction.z;
						float lo = k == 0 ? a.x : k == 1 ? a.y : a.z, hi = k == 0 ? b.x : k == 1 ? b.y : b.z;
						if (lo > hi) (lo, hi) = (hi, lo);
						if (d == 0) { hit = o >= lo && o <= hi; continue; }
						float t1 = (lo - o) / d, t2 = (hi - o) / d;
						if (t1 > t2) (t1, t2) = (t2, t1);
						near = System.Math.Max(near, t1); far = System.Math.Min(far, t2);
						hit = near <= far;
					}
					if (hit) { best = near; hitInfo = new RaycastHit { collider = c }; }
				}
			return hitInfo.collider != null;
		}
	}
}
