// Stand-in for the Unity engine: axis-aligned box colliders, the character controller and ray casts.
using System.Collections.Generic;

namespace UnityEngine
{
	// A box of the given size centred on its object; solid unless isTrigger.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		/// <summary>
		/// Rotation is ignored: the box stays axis-aligned, unlike a Unity box collider, which
		/// turns with its object.
		/// </summary>
		public Vector3 min { get { return transform.position - size * 0.5f; } }
		public Vector3 max { get { return transform.position + size * 0.5f; } }

		public bool Overlaps(Collider other, Vector3 at)
		{
			const float e = 0.001f;
			Vector3 a = at - size * 0.5f, b = at + size * 0.5f, c = other.min, d = other.max;
			return a.x < d.x - e && c.x < b.x - e && a.y < d.y - e && c.y < b.y - e && a.z < d.z - e && c.z < b.z - e;
		}

		public static List<Collider> All()
		{
			var all = new List<Collider>();
			foreach (var go in Scene.objects)
			{
				if (go.activeSelf) all.AddRange(go.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
			}
			return all;
		}
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
		List<Collider> touching = new List<Collider>();

		public void Move(Vector3 motion)
		{
			var all = All();
			var p = transform.position;
			var side = new Vector3(p.x + motion.x, p.y, p.z + motion.z);
			// Unlike Unity, which slides along what it hits, a blocked sideways move is dropped
			// whole; there is no step offset or slope handling either.
			if (!all.Exists(c => c != this && !c.isTrigger && Overlaps(c, side))) p = side;
			var bottom = p.y - size.y / 2;
			var y = p.y + motion.y;
			isGrounded = false;
			if (motion.y < 0)
			{
				foreach (var c in all)
				{
					var top = c.max.y;
					if (c == this || c.isTrigger || top > bottom + 0.001f || y - size.y / 2 > top || !Overlaps(c, new Vector3(p.x, c.transform.position.y, p.z))) continue;
					y = top + size.y / 2;
					isGrounded = true;
				}
			}
			p.y = y;
			transform.position = p;
			var now = all.FindAll(c => c.isTrigger && c != this && Overlaps(c, p));
			var left = touching.FindAll(c => !now.Contains(c) && Scene.objects.Contains(c.gameObject) && c.gameObject.activeSelf);
			var entered = now.FindAll(c => !touching.Contains(c));
			touching = now;
			foreach (var c in entered) gameObject.Call("OnTriggerEnter", c, true);
			foreach (var c in left) gameObject.Call("OnTriggerExit", c, true);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			var length = Vector3.Distance(direction, Vector3.zero);
			this.direction = length > 0 ? direction * (1 / length) : direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// The nearest solid box within maxDistance; a box that holds the ray's start is passed over.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			var best = maxDistance;
			var found = false;
			foreach (var c in Collider.All())
			{
				if (c.isTrigger) continue;
				float near = 0, far = float.MaxValue;
				var inside = true;
				for (var i = 0; i < 3 && near <= far; i++)
				{
					float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(c.min, i), hi = Axis(c.max, i);
					if (o < lo || o > hi) inside = false;
					if (d == 0)
					{
						if (o < lo || o > hi) near = float.MaxValue;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (inside || near > far || near > best) continue;
				best = near;
				found = true;
				hit.point = ray.origin + ray.direction * near;
			}
			return found;
		}

		/// <summary>
		/// The layer mask is ignored and every solid box is tested, unlike Unity.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			return Raycast(ray, out hit, maxDistance);
		}

		static float Axis(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}
	}
}
