// Stand-in for the Lunar console plug-in's CVar, which the scripts only name in a delegate.
namespace LunarConsolePlugin
{
	public class CVar
	{
	}
}
