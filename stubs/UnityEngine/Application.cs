// Stand-in for UnityEngine.Application: the game runs as on the Android phones it is for.
// LoadLevel takes effect at the end of the frame; OpenURL and Quit print what they were asked.
namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static string loadedLevelName { get { return Engine.loadedScene; } }

		public static void LoadLevel(string name) { Engine.pendingScene = name; }

		public static void LoadLevel(int index)
		{
			string name = Engine.SceneName(index);
			if (name == null) Debug.Log("No scene " + index + " in the build order");
			else LoadLevel(name);
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void Quit() { Debug.Log("Application.Quit"); }
	}
}
