// Stand-in of the Unity engine's cameras, colliders and ray casts. Physics is not simulated: the player reports
// triggers and collisions; a ray is tested against each active, enabled collider's box.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public static Camera main
		{
			get
			{
				var go = Engine.AllObjects().FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null);
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
		float aspect { get { return (float)Screen.width / Screen.height; } }
		float halfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = halfHeight(v.z);
			Vector3 local = new Vector3((v.x * 2 - 1) * h * aspect, (v.y * 2 - 1) * h, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float h = halfHeight(local.z);
			if (Math.Abs(h) < 1e-8f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 v = ScreenToViewportPoint(p);
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1)) - transform.position);
		}
	}

	public class Light : Behaviour { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// The box tested by ray casts, in the object's own space.
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public class BoxCollider : Collider { }
	/// <summary>
	/// A CapsuleCollider is ray-cast here as the box given by center and size, not as a capsule as
	/// in Unity.
	/// </summary>
	public class CapsuleCollider : Collider { }

	public class Collision
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			float best = maxDistance;
			bool found = false;
			foreach (var go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.OfType<Collider>())
				{
					if (!c.enabled || c.destroyed) continue;
					var t = c.transform;
					// The ray in the collider's own space, where its box is axis-aligned.
					Vector3 o = t.InverseTransformPoint(ray.origin) - c.center;
					Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - t.InverseTransformPoint(ray.origin);
					float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
					int axis = 0;
					bool miss = false;
					for (int i = 0; i < 3; i++)
					{
						float half = Math.Abs(c.size[i]) / 2;
						if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(o[i]) > half) miss = true; continue; }
						float a = (-half - o[i]) / d[i], b = (half - o[i]) / d[i];
						if (a > b) { float s = a; a = b; b = s; }
						if (a > tmin) { tmin = a; axis = i; }
						if (b < tmax) tmax = b;
					}
					if (miss || tmax < Math.Max(tmin, 0)) continue;
					// A ray that starts inside a box hits it here at distance 0, whereas Unity's
					// Raycast does not detect colliders that contain the ray's origin.
					float dist = tmin >= 0 ? tmin : 0;
					Vector3 hitPoint = ray.origin + ray.direction * dist;
					float worldDist = Vector3.Distance(ray.origin, hitPoint);
					if (worldDist > best) continue;
					best = worldDist;
					Vector3 n = Vector3.zero;
					n[axis] = d[axis] > 0 ? -1 : 1;
					hit = new RaycastHit { collider = c, point = hitPoint, distance = worldDist, normal = t.TransformDirection(n).normalized };
					found = true;
				}
			}
			return found;
		}
	}
}
