// Stand-in for UnityEngine.Resources: Load gives a Sprite named after the file where the
// game's Resources folder, copied beside the program, holds a PNG of that path; else null.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			return File.Exists(file) ? new Sprite { name = Path.GetFileName(path) } : null;
		}
	}
}
