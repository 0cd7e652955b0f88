// Stand-in for the Unity engine: 2D physics without gravity or collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		const float edge = 0.0001f;

		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add((layer1, layer2));
			ignored.Add((layer2, layer1));
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return Colliders().Where(c =>
			{
				var b = c.bounds;
				var nearest = new Vector2(Math.Clamp(point.x, b.min.x, b.max.x), Math.Clamp(point.y, b.min.y, b.max.y));
				return (nearest - point).magnitude <= radius;
			}).ToArray();
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
		{
			var area = new Bounds((pointA + pointB) * 0.5f, new Vector3(Math.Abs(pointA.x - pointB.x), Math.Abs(pointA.y - pointB.y)));
			return Colliders().Where(c => Meet(c.bounds, area, edge)).ToArray();
		}

		public static void Simulate(float step)
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic))
			{
				body.transform.position += (Vector3)(body.velocity * step);
			}
			var colliders = Colliders();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (var i = 0; i < colliders.Length; i++)
			{
				for (var j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Bounds p = a.bounds, q = b.bounds;
					if (!Meet(p, q, 0) || ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !(Moves(a) || Moves(b)))
					{
						continue;
					}
					now.Add((a, b));
					if (!overlapping.Contains((a, b)))
					{
						var point = new Vector2(Math.Max(p.min.x, q.min.x) + Math.Min(p.max.x, q.max.x), Math.Max(p.min.y, q.min.y) + Math.Min(p.max.y, q.max.y)) * 0.5f;
						Hit(a, b, point);
						Hit(b, a, point);
					}
				}
			}
			overlapping = now;
		}

		internal static bool Touches(Collider2D a, Collider2D b)
		{
			return a != b && Meet(a.bounds, b.bounds, edge);
		}

		internal static Collider2D[] Colliders()
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
		}

		static bool Meet(Bounds a, Bounds b, float margin)
		{
			return a.min.x - b.max.x < margin && b.min.x - a.max.x < margin && a.min.y - b.max.y < margin && b.min.y - a.max.y < margin;
		}

		static bool Moves(Collider2D c)
		{
			return c.GetComponent<Rigidbody2D>() is Rigidbody2D body && !body.isKinematic;
		}

		static Vector2 Velocity(Collider2D c)
		{
			return c.GetComponent<Rigidbody2D>()?.velocity ?? new Vector2();
		}

		static void Hit(Collider2D self, Collider2D other, Vector2 point)
		{
			var collision = new Collision2D
			{
				gameObject = other.gameObject,
				rigidbody = other.GetComponent<Rigidbody2D>(),
				relativeVelocity = Velocity(other) - Velocity(self),
				contacts = new[] { new ContactPoint2D { point = point } }
			};
			foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
			{
				behaviour.Call("OnCollisionEnter2D", collision);
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float angularVelocity;
		public bool fixedAngle;
		public bool isKinematic;

		public Vector2 position => transform.position;

		public void AddTorque(float torque)
		{
			angularVelocity += torque / mass;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public abstract Bounds bounds { get; }

		public bool IsTouchingLayers(int layerMask)
		{
			return Physics2D.Colliders().Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && Physics2D.Touches(this, c));
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds => new Bounds(transform.position + (Vector3)offset, size);
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Rigidbody2D rigidbody;
		public Vector2 relativeVelocity;
		public ContactPoint2D[] contacts;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };

		public static int NameToLayer(string layerName)
		{
			if (!layers.TryGetValue(layerName, out var layer))
			{
				layer = layers[layerName] = 8 + layers.Count;
			}
			return layer;
		}
	}
}
