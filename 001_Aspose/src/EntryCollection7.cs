/*
 * Ordered list of CellRun items with read-only index access and an internal add.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class EntryCollection7 : CollectionBase<CellRun>
{
	public EntryCollection7()
	{
	}

	internal void AddItem(CellRun item)
	{
		base.InnerList.Add(item);
	}

	[IndexerName("Item")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public CellRun this[int index]
	{
		get
		{
			return base.InnerList[index];
		}
	}

	/// <summary>
	/// Appends after any existing items; each source run becomes a new CellRun with bxnl, bxnm and
	/// bxnn copied over.
	/// </summary>
	internal void CopyFrom(EntryCollection7 source, CopyOptions options)
	{
		foreach (CellRun run in source)
		{
			CellRun copy = new CellRun();
			copy.bxnl = run.bxnl;
			copy.bxnm = run.bxnm;
			copy.bxnn = run.bxnn;
			this.AddItem(copy);
		}
	}
}
