/*
 * Keeps a list of pivot table references, each pairing a table name (bcuy) with a sheet tab id
 * stored in SheetIndex. A negative SheetIndex counts as unlinked. Lookups and removals match on
 * tab id and name together.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;
using System;
using System.Diagnostics;

internal sealed class PivotTableCollection2 : CollectionBase<PivotTableReference>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	internal WorksheetCollection Worksheets;

	internal PivotTableCollection2(WorksheetCollection c)
	{
		Worksheets = c;
	}

	/// <summary>
	/// Returns true as soon as any entry has a non-negative SheetIndex. An empty collection gives
	/// false.
	/// </summary>
	internal bool HasLinkedTables()
	{
		foreach (PivotTableReference Value in this)
		{
			if (Value.SheetIndex < 0)
			{
				continue;
			}
			return true;
		}
		return false;
	}

	internal bool HasUnlinkedTables()
	{
		foreach (PivotTableReference Value in this)
		{
			if (Value.SheetIndex >= 0)
			{
				continue;
			}
			return true;
		}
		return false;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public PivotTableReference this[int c]
	{
		get
		{
			return InnerList[c];
		}
	}

	internal PivotTableReference FindByNameAndSheet(string c, int e)
	{
		// The sheet position e is turned into its TabId because entries store tab ids. Entries
		// with a null name are skipped.
		int tabId = Worksheets[e].TabId;
		for (int i = 0; i < Count; i++)
		{
			PivotTableReference item = this[i];
			if (tabId == item.SheetIndex && item.bcuy != null && item.bcuy.Equals(c))
			{
				return item;
			}
		}
		return null;
	}

	internal int AddItem(PivotTableReference c)
	{
		InnerList.Add(c);
		return InnerList.Count - 1;
	}

	internal int AddPivotTable(PivotTable c)
	{
		// The index from cgqw() is resolved through cgqx() to a TabId, which matches what
		// FindByNameAndSheet compares.
		int index = c.cgqw().Index;
		int tabId = c.cgqx()[index].TabId;
		string name = c.Name;
		InnerList.Add(new PivotTableReference()
		{
			bcuy = name,
			SheetIndex = tabId
		});
		return InnerList.Count - 1;
	}

	internal bool RemovePivotTable(PivotTable c)
	{
		int tabId = c.cgqw().TabId;
		bool flag = false;
		// Every matching entry is removed. The i-- revisits the slot that the next entry has
		// shifted into.
		for (int i = 0; i < Count; i++)
		{
			if (this[i].SheetIndex == tabId && this[i].bcuy.Equals(c.Name))
			{
				RemoveAt(i);
				i--;
				flag = true;
			}
		}
		return flag;
	}
}
