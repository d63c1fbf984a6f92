// Stand-in for UnityEngine.MeshFilter: holds the mesh it would draw.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
