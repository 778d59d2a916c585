// Stand-in for the Unity engine's 2D physics, plain: gravity, trigger contacts and bouncing off
// solid colliders that have no body. Nothing more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;

		/// <summary>Mass 1: the force times the step's time is added to the velocity.</summary>
		public void AddForce(Vector2 force) { velocity += force * Time.deltaTime; }
		public void AddRelativeForce(Vector2 force) { AddForce(transform.rotation * (Vector3)force); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector2 half { get { return Vector2.zero; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 half { get { return new Vector2(radius, radius); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half { get { return size * 0.5f; } }
	}

	public static class LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}
	}

	public static class Physics2D
	{
		public static readonly Vector2 gravity = new Vector2(0, -9.81f);
		internal static readonly HashSet<long> touching = new HashSet<long>();

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Engine.Live<Collider2D>())
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(point, new Vector2(radius, radius), true, c))
					found.Add(c);
			return found.ToArray();
		}

		static bool Overlap(Vector2 p, Vector2 half, bool circle, Collider2D other)
		{
			Vector2 q = other.transform.position;
			Vector2 h = other.half;
			if (circle && other is CircleCollider2D) return (p - q).magnitude < half.x + h.x;
			if (!circle && !(other is CircleCollider2D)) return Mathf.Abs(p.x - q.x) < half.x + h.x && Mathf.Abs(p.y - q.y) < half.y + h.y;
			if (!circle) { Vector2 t = p; p = q; q = t; t = half; half = h; h = t; }
			Vector2 near = new Vector2(Mathf.Clamp(p.x, q.x - h.x, q.x + h.x), Mathf.Clamp(p.y, q.y - h.y, q.y + h.y));
			return (p - near).magnitude < half.x;
		}

		/// <summary>
		/// Bodies fall and move; a pair that starts to overlap sends OnTriggerEnter2D to both when either
		/// is a trigger, or, when both are solid and the other has no body, bounces the body off it.
		/// </summary>
		internal static void Step()
		{
			List<Collider2D> colliders = Engine.Live<Collider2D>().FindAll(c => c.enabled);
			HashSet<long> now = new HashSet<long>();
			List<Collider2D[]> entered = new List<Collider2D[]>();
			foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
			{
				body.velocity += gravity * body.gravityScale * Time.deltaTime;
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			}
			foreach (Collider2D mine in colliders)
			{
				Rigidbody2D body = mine.GetComponent<Rigidbody2D>();
				if (body == null) continue;
				foreach (Collider2D other in colliders)
				{
					if (other.gameObject == body.gameObject) continue;
					if (!Overlap(mine.transform.position, mine.half, mine is CircleCollider2D, other)) continue;
					long key = Math.Min(mine.id, other.id) * 1000000000L + Math.Max(mine.id, other.id);
					if (!now.Add(key) || touching.Contains(key)) continue;
					if (mine.isTrigger || other.isTrigger) entered.Add(new Collider2D[] { mine, other });
					else if (other.GetComponent<Rigidbody2D>() == null) Bounce(body, other);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (Collider2D[] pair in entered)
			{
				if (pair[0] && pair[1]) pair[0].gameObject.SendMessage("OnTriggerEnter2D", pair[1]);
				if (pair[0] && pair[1]) pair[1].gameObject.SendMessage("OnTriggerEnter2D", pair[0]);
			}
		}

		/// <summary>The velocity across the nearer side of the other collider reverses.</summary>
		static void Bounce(Rigidbody2D body, Collider2D wall)
		{
			Vector2 d = (Vector2)body.transform.position - (Vector2)wall.transform.position;
			Vector2 h = wall.half;
			if (Mathf.Abs(d.x) * h.y > Mathf.Abs(d.y) * h.x) body.velocity.x = -body.velocity.x;
			else body.velocity.y = -body.velocity.y;
		}
	}
}
