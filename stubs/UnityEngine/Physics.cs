// Stand-in for UnityEngine.Ray, RaycastHit and Physics: no physics world, only the ray test the game
// uses for taps and shots. A ray hits the nearest enabled BoxCollider of an active object outside
// layer 2 (Unity's Ignore Raycast): the box of its size about its object's position, scaled and turned
// with the object.
namespace UnityEngine
{
	public struct Ray
	{
		internal Vector3 m_Origin, m_Direction;

		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (GameObject go in Engine.GameObjects)
			{
				if (go.m_Destroyed || go.layer == IgnoreRaycastLayer || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					BoxCollider box = c as BoxCollider;
					float distance;
					if ((object)box == null || !box.enabled || !Enters(box, ray, out distance) || distance >= nearest) continue;
					nearest = distance;
					hitInfo.collider = box;
					hitInfo.point = ray.GetPoint(distance);
				}
			}
			return (object)hitInfo.collider != null;
		}

		// The distance along the ray at which it enters the box (0 if it starts inside), in the box's
		// own space, where the box is -size/2 .. size/2 on each axis.
		static bool Enters(BoxCollider box, Ray ray, out float distance)
		{
			Transform t = box.transform;
			Vector3 origin = t.InverseTransformPoint(ray.m_Origin);
			Vector3 direction = t.InverseTransformPoint(ray.m_Origin + ray.m_Direction) - origin;
			Vector3 half = box.size * 0.5f;
			float near = 0f, far = float.PositiveInfinity;
			distance = 0f;
			if (!Slab(origin.x, direction.x, half.x, ref near, ref far)) return false;
			if (!Slab(origin.y, direction.y, half.y, ref near, ref far)) return false;
			if (!Slab(origin.z, direction.z, half.z, ref near, ref far)) return false;
			distance = near;
			return true;
		}

		static bool Slab(float origin, float direction, float half, ref float near, ref float far)
		{
			half = Mathf.Abs(half);
			if (direction == 0f) return origin >= -half && origin <= half;
			float a = (-half - origin) / direction, b = (half - origin) / direction;
			if (a > b) { float swap = a; a = b; b = swap; }
			near = Mathf.Max(near, a);
			far = Mathf.Min(far, b);
			return near <= far;
		}
	}
}
