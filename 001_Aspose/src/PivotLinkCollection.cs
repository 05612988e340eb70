/*
 * Keeps the SheetCopyState entries of one worksheet collection and reuses them when a pivot cache
 * link is copied in from another workbook. CopyEntry first looks, through IndexOfCache, for an
 * existing entry tied to an equivalent pivot cache. It appends a new copy only if none is found.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Pivot;
internal sealed class PivotLinkCollection : CollectionBase<SheetCopyState>
{
	[FieldFlag]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal WorksheetCollection worksheets;

	internal PivotLinkCollection(WorksheetCollection worksheets)
	{
		this.worksheets = worksheets;
	}

	internal WorksheetCollection GetWorksheets()
	{
		return worksheets;
	}

	internal bool RefreshPivotCaches(PivotTable pivotTable)
	{
		bool result = false;
		// Every item with entries gets ajph, even after a match, so the loop never stops early.
		// The result is true if any item's Options.tzj equals the pivot cache's cgjd().
		foreach (SheetCopyState item in this)
		{
			if (item.Entries != null)
			{
				item.GetEntries().ajph(pivotTable);
			}
			if (pivotTable.PivotCache != null && item.Options != null && item.Options.tzj == pivotTable.PivotCache.cgjd())
			{
				result = true;
			}
		}
		return result;
	}

	internal SheetCopyState CopyEntry(SheetCopyState source, Worksheet sheet, CopyOptions options)
	{
		// Reference comparison: a source from the same worksheet collection is returned unchanged
		// and is not added.
		if ((object)source.Workbook.worksheets == (object)worksheets)
		{
			return source;
		}
		int index = IndexOfCache(source);
		if (index != -1)
		{
			return this[index];
		}
		SheetCopyState copy = new SheetCopyState(this);
		copy.CopyFrom(source, options);
		AddItem(copy);
		return copy;
	}

	public int IndexOfCache(SheetCopyState source)
	{
		// Resolves the source's cache in its own workbook, then finds a cache here with the same
		// source type and xyv result. It returns the position of the first link entry whose tzj
		// equals that cache's cgjd(). Any exception during the lookup yields −1.
		PivotCache pivotCache = source.GetWorksheets().PivotCaches.cgjq(source.Options.tzj);
		if (pivotCache == null)
		{
			return -1;
		}
		int index = -1;
		try
		{
			FormatOptions formatOptions = new FormatOptions(worksheets.cjet(), default(CellFlags2));
			formatOptions.adsh();
			index = GetWorksheets().PivotCaches.cgjq(pivotCache.SourceType, pivotCache.xyv(formatOptions, false));
		}
		catch (Exception)
		{
			return -1;
		}
		if (index != -1)
		{
			int cacheId = GetWorksheets().PivotCaches[index].cgjd();
			PivotLinkCollection links = GetWorksheets().cjfs();
			int count = links.Count;
			for (int i = 0; i < count; i++)
			{
				if (links[i].Options.tzj == cacheId)
				{
					return i;
				}
			}
		}
		return -1;
	}

	internal int AddItem(SheetCopyState item)
	{
		InnerList.Add(item);
		return InnerList.Count - 1;
	}

	[System.Runtime.CompilerServices.IndexerName("Item")]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SheetCopyState this[int index]
	{
		get
		{
			return (SheetCopyState)InnerList[index];
		}
	}

	/// <summary>
	/// Linear search that returns the first entry whose Prefix equals name by ordinal comparison,
	/// or null if none does.
	/// </summary>
	public SheetCopyState FindByName(string name)
	{
		SheetCopyState entry = null;
		for (int i = 0; i < Count; i++)
		{
			entry = this[i];
			if (entry.Prefix == name)
			{
				return entry;
			}
		}
		return null;
	}
}
