// Stand-in for UnityEngine.Sprite: a named image with no pixels.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
