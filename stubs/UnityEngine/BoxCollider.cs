// Stand-in for UnityEngine.BoxCollider: a box of size around center in the object's own space.
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Raycast(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 origin = transform.InverseTransformPoint(ray.origin);
			Vector3 along = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
			float[] o = { origin.x, origin.y, origin.z }, d = { along.x, along.y, along.z };
			float[] min = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
			float[] max = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			distance = enter;
			return enter >= 0 && enter <= exit;
		}

		/// <summary>The box's world-axis bounds.</summary>
		void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}

		internal override bool Overlaps(Collider other)
		{
			// Only box-to-box pairs overlap, compared by world-axis bounds, so a rotated box
			// reaches further than in Unity, which tests the turned boxes themselves.
			if (!(other is BoxCollider box)) return false;
			Bounds(out Vector3 aMin, out Vector3 aMax);
			box.Bounds(out Vector3 bMin, out Vector3 bMax);
			return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
		}
	}
}
