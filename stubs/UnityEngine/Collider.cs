// Stand-in for UnityEngine.Collider: the shape rays and triggers test against.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal abstract bool Raycast(Ray ray, out float distance);
		internal abstract bool Overlaps(Collider other);
	}
}
