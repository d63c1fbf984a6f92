/*
 * Declares console plugin enums and delegate signatures. CFlags values other than None sit on
 * distinct bits.
 */
using System.Collections.Generic;

namespace LunarConsolePlugin
{
	public enum CFlags
	{
		None = 0,
		Hidden = 2,
		NoArchive = 4
	}

	public delegate void CVarChangedDelegate(CVar cvar);

	public enum CVarType
	{
		Boolean = 0,
		Integer = 1,
		Float = 2,
		String = 3
	}

	public enum Gesture
	{
		None = 0,
		SwipeDown = 1
	}

	/// <summary>
	/// Native messages reach the plugin either as a raw string or as key/value pairs.
	/// </summary>
	internal delegate void LunarConsoleNativeMessageCallback(string message);

	internal delegate void LunarConsoleNativeMessageHandler(IDictionary<string, string> data);
}
