/*
 * Hashtable keyed by uint that holds FormatElement values, with one of two key schemes fixed at
 * construction. In reserved mode, keys with the high bit set are handed out in sequence and
 * written onto the element while the table holds at most 19 entries; after that the element's own
 * key is used. Otherwise a null element takes the next sequential key and a non-null one fills the
 * first slot that holds null. RemoveItem removes or nulls entries to fit each scheme.
 */
using Aspose.Cells;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class IndexedTable : Hashtable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly bool isReserved;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private uint nextIndex;

    internal IndexedTable(bool reserved) => this.isReserved = reserved;

    [IndexerName("Entry")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FormatElement this[uint index] => !this.ContainsKey(index) ? null : base[(object)index] as FormatElement;

    internal void AddItem(FormatElement element)
    {
        uint key;
        if (this.isReserved)
        {
            // Example: the first add to an empty reserved table uses key 0x80000000 and the next
            // uses 0x80000001.
            if (this.Count <= 19)
            {
                key = this.nextIndex++;
                key |= 2147483648U;
                element.qmj(key);
            }
            else
                key = element.qmi();
        }
        else if (element == null)
        {
            key = this.nextIndex++;
        }
        else
            key = this.FindFreeSlot();
        base[(object)key] = element;
    }

    internal void RemoveItem(uint key)
    {
        if (this.isReserved)
        {
            // Keys with the high bit set, the ones generated in AddItem, are never removed.
            if ((key & 2147483648U) == 2147483648U)
                return;
            this.Remove(key);
        }
        else
            base[(object)key] = null;
    }

    [BoolFlag(true)]
    private uint FindFreeSlot()
    {
        // Every key from 0 to Count-1 must exist, and if none holds null an exception is thrown. A
        // non-null element therefore needs a slot added as null or freed by RemoveItem.
        for (uint index = 0; index < this.Count; ++index)
        {
            if (!this.ContainsKey(index))
                throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301238890));
            if (base[(object)index] == null)
                return index;
        }
        throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301238796));
    }
}
