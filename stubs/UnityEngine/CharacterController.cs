// Stand-in for UnityEngine.CharacterController: moves its transform with no collisions.
namespace UnityEngine
{
	public class CharacterController : Component
	{
		public void Move(Vector3 motion) { transform.position += motion; }

		/// <summary>Moves at speed over the frame, on the ground plane.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}
}
