/*
 * Holds one slicer cache's settings. A new instance has an empty Groups list, natural item order
 * and no cross-filtering, while Index is zero and the strings are null.
 */
using Aspose.Cells;
using Aspose.Cells.Slicers;
using System.Collections.Generic;

internal sealed class SlicerCacheOptions
{
	internal int Index;

	internal SortOrder ItemSortOrder;

	internal SlicerCacheCrossFilterType CrossFilter;

	internal string Label;

	internal string Description;

	internal List<RecordGroup> Groups;

	internal SlicerCacheOptions()
	{
		Groups = new List<RecordGroup>();
		ItemSortOrder = SortOrder.Natural;
		CrossFilter = SlicerCacheCrossFilterType.None;
	}
}
