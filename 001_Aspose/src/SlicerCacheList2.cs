/*
 * Holds a list of CellReference3 items that starts out empty.
 */
using System.Collections.Generic;

#pragma warning disable CS1591

internal sealed class SlicerCacheList2
{
	public List<CellReference3> Items;

	public SlicerCacheList2()
	{
		Items = new List<CellReference3>();
	}
}
