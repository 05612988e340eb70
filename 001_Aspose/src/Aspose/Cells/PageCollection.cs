/*
 * Holds PageRef entries in a CollectionBase list: pages are appended through AddPage and read back
 * by index with a cast.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Aspose.Cells;

internal sealed class PageCollection : CollectionBase
{
	[IndexerName("Item")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public PageRef this[int index] => (PageRef)base.InnerList[index];

	internal PageCollection()
	{
	}

	internal void AddPage(PageRef page)
	{
		base.InnerList.Add(page);
	}
}
