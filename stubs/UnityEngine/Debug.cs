// Stand-in for UnityEngine.Debug: Log writes to standard output. A line logged again and again
// in a row is written once, then counted, as Unity's console collapses it.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string last;
		static int repeats;

		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			if (line == last) { repeats++; return; }
			Flush();
			Console.WriteLine(line);
			last = line;
		}

		internal static void Flush()
		{
			if (repeats > 0) Console.WriteLine("  (the line above " + repeats + " more times)");
			repeats = 0;
			last = null;
		}

		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
