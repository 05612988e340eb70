/*
 * Supplies a list of long offsets through GetOffsets.
 */
using System.Collections.Generic;

namespace DraneZo
{
	internal interface IOffsetSource
	{
		System.Collections.Generic.List<long> GetOffsets();
	}
}
