// Stand-in for UnityEngine.HideInInspector: marks a field the editor does not show.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
