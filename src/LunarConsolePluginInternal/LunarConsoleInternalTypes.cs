/*
 * Declares predicate delegates over actions, reflected methods and types, plus an enum naming
 * persistent-listener argument kinds.
 */
using System;
using System.Reflection;

namespace LunarConsolePluginInternal
{
	internal delegate bool CActionFilter(CAction action);

	public delegate bool ListMethodsFilter(MethodInfo method);

	public enum LunarPersistentListenerMode
	{
		Void = 0,
		Bool = 1,
		Int = 2,
		Float = 3,
		String = 4,
		Object = 5
	}

	public delegate bool ReflectionTypeFilter(Type type);
}
