// Stand-in for UnityEngine.AnimationState: the speed of one clip.
namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1;
	}
}
