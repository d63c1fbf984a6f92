// Stand-in for UnityEngine.Physics: rays against the box colliders of active objects, nearest
// hit first. A ray that starts inside a box does not hit it, as in Unity.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider collider in Engine.Live<Collider>())
				if (collider.Raycast(ray, out float distance) && distance <= maxDistance && distance < hitInfo.distance)
					hitInfo = new RaycastHit { collider = collider, distance = distance, point = ray.GetPoint(distance) };
			return hitInfo.collider != null;
		}
	}
}
