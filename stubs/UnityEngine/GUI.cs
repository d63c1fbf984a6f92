// Stand-in for UnityEngine.GUI: draws nothing; the labels of the frame are kept in Engine.Labels.
namespace UnityEngine
{
	public static class GUI
	{
		public static void Label(Rect position, string text) { Engine.labels.Add(text); }
	}
}
