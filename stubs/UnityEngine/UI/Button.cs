// Stand-in for UnityEngine.UI.Button: the pointer going down on it calls onClick, the method
// that a scene wires to the button.
namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public System.Action onClick;

		void OnMouseDown()
		{
			if (onClick != null) onClick();
		}
	}
}
