/*
 * Keeps CellFormat objects in insertion order; AddItem appends, and the read-only indexer casts
 * each stored entry back to CellFormat.
 */
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class BookStore : CollectionBase
{
    internal BookStore()
    {
    }

    [IndexerName("Item")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CellFormat this[int index]
    {
        get
        {
            return (CellFormat)InnerList[index];
        }
    }

    internal void AddItem(CellFormat format)
    {
        InnerList.Add(format);
    }
}
