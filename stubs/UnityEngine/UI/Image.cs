// Stand-in for UnityEngine.UI.Image: holds the sprite it would draw.
namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}
