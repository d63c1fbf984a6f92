// Stand-in for UnityEngine.AudioListener: the ears of the scene; it only holds enabled.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
