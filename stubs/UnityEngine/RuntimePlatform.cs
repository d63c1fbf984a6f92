// Stand-in for UnityEngine.RuntimePlatform.
namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
}
