// Plain stand-in for the Unity engine: 2D bodies and colliders as axis-aligned boxes, with no
// collision response; overlaps that begin send the collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public bool isKinematic;
		Vector2 force;

		/// <summary>
		/// Forces add up and are applied in the next physics step, as force / mass x dt.
		/// </summary>
		public void AddForce(Vector2 force) {
			this.force += force;
		}

		internal void Step(float deltaTime) {
			if (!isKinematic) {
				velocity += (Physics2D.gravity * gravityScale + force / mass) * deltaTime;
				transform.position = transform.position + (Vector3)(velocity * deltaTime);
			}
			force = new Vector2();
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal virtual Vector2 worldCenter { get { return transform.position; } }
		internal virtual Vector2 extents { get { return new Vector2(); } }

		internal Vector2 min { get { return worldCenter - extents; } }
		internal Vector2 max { get { return worldCenter + extents; } }

		internal Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (t.rigidbody2D != null) {
						return t.rigidbody2D;
					}
				}
				return null;
			}
		}

		internal bool Meets(Vector2 min, Vector2 max) {
			return this.min.x <= max.x && min.x <= this.max.x && this.min.y <= max.y && min.y <= this.max.y;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 center;
		public Vector2 size = Vector2.one;

		internal override Vector2 worldCenter { get { return transform.TransformPoint(center); } }

		internal override Vector2 extents {
			get {
				Vector3 scale = transform.lossyScale;
				return new Vector2(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y)) / 2;
			}
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		/// <summary>
		/// A circle is tested here as its bounding square, so an overlap at the corner of that
		/// square counts, unlike Unity, which tests the circle itself.
		/// </summary>
		internal override Vector2 extents {
			get {
				Vector3 scale = transform.lossyScale;
				return Vector2.one * radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
			}
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	public class Collision2D {
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// The enabled colliders of active scene objects, in the layers of the mask.
		/// </summary>
		static List<Collider2D> Colliders(int layerMask) {
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D collider in Engine.Live<Collider2D>()) {
				if (collider.enabled && (layerMask & 1 << collider.gameObject.layer) != 0) {
					found.Add(collider);
				}
			}
			return found;
		}

		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask) {
			foreach (Collider2D collider in Colliders(layerMask)) {
				if (collider.Meets(Vector2.Min(pointA, pointB), Vector2.Max(pointA, pointB))) {
					return collider;
				}
			}
			return null;
		}

		/// <summary>
		/// The nearest box that the ray crosses within distance; collider is null when none.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			Vector2 d = (Vector2)Vector3.Normalize(direction);
			float nearest = distance;
			foreach (Collider2D collider in Colliders(layerMask)) {
				float enter = 0;
				float exit = nearest;
				float[] o = { origin.x, origin.y }, dir = { d.x, d.y }, lo = { collider.min.x, collider.min.y }, hi = { collider.max.x, collider.max.y };
				for (int axis = 0; axis < 2 && enter <= exit; axis++) {
					if (Math.Abs(dir[axis]) < 1e-9f) {
						if (o[axis] < lo[axis] || o[axis] > hi[axis]) {
							enter = float.MaxValue;
						}
						continue;
					}
					float t1 = (lo[axis] - o[axis]) / dir[axis];
					float t2 = (hi[axis] - o[axis]) / dir[axis];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit) {
					nearest = enter;
					hit.collider = collider;
					hit.point = origin + d * enter;
				}
			}
			return hit;
		}

		/// <summary>
		/// Moves the bodies, then sends the messages of the overlaps that begin, one side at least
		/// on a body, and OnTriggerExit2D for trigger overlaps that end.
		/// </summary>
		internal static void Step(float deltaTime) {
			foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>()) {
				body.Step(deltaTime);
			}
			List<Collider2D> all = Colliders(-1);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					if (bodyA == bodyB || !a.Meets(b.min, b.max)) {
						continue;
					}
					now.Add((a, b));
					if (touching.Contains((a, b))) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						Send(a, "OnTriggerEnter2D", b);
						Send(b, "OnTriggerEnter2D", a);
					} else {
						Vector2 point = (Vector2.Max(a.min, b.min) + Vector2.Min(a.max, b.max)) / 2;
						Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, contacts = new[] { new ContactPoint2D { point = point } } });
						Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, contacts = new[] { new ContactPoint2D { point = point } } });
					}
				}
			}
			// No Stay messages are sent at all, and no OnCollisionExit2D, unlike Unity, which
			// sends OnTriggerStay2D and OnCollisionStay2D each step and OnCollisionExit2D when a
			// contact ends.
			foreach ((Collider2D a, Collider2D b) in touching) {
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) {
					Send(a, "OnTriggerExit2D", b);
					Send(b, "OnTriggerExit2D", a);
				}
			}
			touching = now;
		}

		static void Send(Collider2D to, string message, object value) {
			if (!to.gameObject.marked) {
				to.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
