// Stand-in for UnityEngine.AudioSource: plays nothing; it holds what it was asked to play.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }

		/// <summary>The last clip played with PlayOneShot (a stand-in's record, not Unity's API).</summary>
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}
}
