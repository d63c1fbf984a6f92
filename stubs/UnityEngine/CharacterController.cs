// Stand-in for UnityEngine.CharacterController: moves its transform; a downward Move stops on the
// first box collider below, which grounds it.
namespace UnityEngine
{
	public class CharacterController : Component
	{
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			RaycastHit hit = new RaycastHit();
			isGrounded = motion.y < 0 && Physics.Raycast(transform.position, -Vector3.up, out hit, -motion.y);
			if (isGrounded) motion.y = hit.point.y - transform.position.y;
			transform.position += motion;
		}

		/// <summary>Moves at speed over the frame, on the ground plane.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}
}
