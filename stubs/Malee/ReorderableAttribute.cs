// Stand-in for the Malee ReorderableList package: the attribute that marks a list for its inspector drawer.
using System;

namespace Malee
{
	[AttributeUsage(AttributeTargets.Field)]
	public class ReorderableAttribute : Attribute
	{
	}
}
