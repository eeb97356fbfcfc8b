// Stand-in for the Malee ReorderableList package: the list base of reorderable lists.
using System.Collections.Generic;

namespace Malee
{
	public class ReorderableArray<T> : List<T>
	{
		public int Length { get { return Count; } }
	}
}
