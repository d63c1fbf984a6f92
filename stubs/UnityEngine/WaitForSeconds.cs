// Stand-in for UnityEngine.WaitForSeconds: a coroutine resumes after this much scaled time.
namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
