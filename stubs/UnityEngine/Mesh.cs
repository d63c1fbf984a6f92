// Stand-in for UnityEngine.Mesh: a named shape with no vertices.
namespace UnityEngine
{
	public class Mesh : Object
	{
	}
}
