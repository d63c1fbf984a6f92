// Stand-in for the Lunar console plug-in's CAction, which the scripts only name in a delegate.
namespace LunarConsolePluginInternal
{
	public class CAction
	{
	}
}
