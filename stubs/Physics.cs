// Stand-in for Unity's physics, plain and not PhysX: rigid bodies under gravity, axis-aligned boxes as the
// one collider shape (rotation is not applied to them), push-out, bounce with loss, friction and rest with
// velocity exactly zero; collision and trigger messages on first contact. Written from the scripts' calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		internal Vector3 v;
		internal bool sleeping, pushed;

		public Vector3 velocity { get => v; set { v = value; sleeping = false; } }
		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Force mode scales by the frame's deltaTime here, where Unity uses the fixed physics
			// step.
			v += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
			sleeping = false;
			pushed = true;
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);

		/// <summary>Pushes away from a point below the explosion (by upwardsModifier), weaker with distance, none past radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			float falloff = 1 - Vector3.Distance(position, explosionPosition) / explosionRadius;
			if (falloff > 0)
				AddForce((position - (explosionPosition + Vector3.down * upwardsModifier)).normalized * explosionForce * falloff);
		}
	}

	public static class Physics
	{
		const float gravity = -9.81f, bounce = 0.3f, bounceSpeed = 2, friction = 0.02f, restSpeed = 0.05f, skin = 0.001f;
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static IEnumerable<BoxCollider> Colliders() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>());

		public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c =>
		{
			var closest = new Vector3(Mathf.Clamp(position.x, c.min.x, c.max.x), Mathf.Clamp(position.y, c.min.y, c.max.y), Mathf.Clamp(position.z, c.min.z, c.max.z));
			return Vector3.Distance(position, closest) <= radius;
		}).ToArray<Collider>();

		internal static void Step()
		{
			contacts.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
			var colliders = Colliders().ToList();
			// Sleeping bodies are skipped, and only setting velocity or adding force wakes one;
			// another body landing on it does not, unlike Unity, which wakes a sleeping rigidbody
			// on contact.
			foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && !r.sleeping).ToList())
			{
				body.v.y += gravity * Time.deltaTime;
				body.position += body.v * Time.deltaTime;
				bool pushed = body.pushed;
				body.pushed = false;
				var mine = body.GetComponent<BoxCollider>();
				if (mine == null)
					continue;
				foreach (var other in colliders.Where(c => c != mine && !c.destroyed))
					Touch(body, mine, other, pushed);
			}
		}

		static void Touch(Rigidbody body, BoxCollider mine, BoxCollider other, bool pushed)
		{
			(Collider, Collider) pair = mine.id < other.id ? (mine, other) : (other, mine);
			var overlap = new Vector3();
			for (int i = 0; i < 3; i++)
				overlap[i] = System.Math.Min(mine.max[i], other.max[i]) - System.Math.Max(mine.min[i], other.min[i]);
			if (overlap.x < -skin || overlap.y < -skin || overlap.z < -skin)
			{
				contacts.Remove(pair);
				return;
			}
			bool first = contacts.Add(pair);
			if (mine.isTrigger || other.isTrigger)
			{
				if (first)
				{
					Engine.Message(mine.gameObject, "OnTriggerEnter", other);
					Engine.Message(other.gameObject, "OnTriggerEnter", mine);
				}
				return;
			}
			var otherBody = other.GetComponent<Rigidbody>();
			var relative = body.v - (otherBody != null ? otherBody.v : Vector3.zero);
			// Out along the axis of least overlap, away from the other box.
			if (overlap.x > 0 && overlap.y > 0 && overlap.z > 0)
			{
				int axis = overlap.x < overlap.y ? (overlap.x < overlap.z ? 0 : 2) : (overlap.y < overlap.z ? 1 : 2);
				var normal = new Vector3();
				normal[axis] = mine.min[axis] + mine.max[axis] > other.min[axis] + other.max[axis] ? 1 : -1;
				// Only the moving body is pushed out and has its velocity changed; the other body
				// gets no push and mass plays no part, unlike Unity, where both dynamic bodies
				// respond by their masses.
				body.position += normal * overlap[axis];
				float into = Vector3.Dot(body.v, normal);
				if (into < 0)
				{
					var along = body.v - normal * into;
					body.v = along * (1 - friction) - normal * (-into > bounceSpeed ? into * bounce : 0);
				}
				if (normal.y > 0 && !pushed && body.v.magnitude < restSpeed)
				{
					body.v = Vector3.zero;
					body.sleeping = true;
				}
			}
			if (first)
			{
				Engine.Message(mine.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = relative, collider = other });
				Engine.Message(other.gameObject, "OnCollisionEnter", new Collision { relativeVelocity = -relative, collider = mine });
			}
		}
	}
}
