// Stand-in for UnityEngine.Animation: animates nothing; it holds which clip is playing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The clip playing, or null (a stand-in's record, not Unity's API).</summary>
		public string playingClip { get; private set; }

		public bool isPlaying { get { return playingClip != null; } }

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play() { return Play("default"); }
		public bool Play(string animation) { playingClip = animation; return true; }
		public void CrossFade(string animation) { playingClip = animation; }
		public void Stop() { playingClip = null; }
	}
}
