// Stand-in for UnityEngine.Rigidbody: simulates nothing; it holds its centre of mass and the
// forces it was given.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;

		/// <summary>The sum of the forces added (a stand-in's record, not Unity's API).</summary>
		public Vector3 addedForce { get; private set; }

		public void AddForce(Vector3 force) { addedForce += force; }
	}
}
