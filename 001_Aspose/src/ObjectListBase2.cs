/*
 * An abstract indexed list that enumerates an index range through a RangeEnumerator wrapped in a
 * WrappedEnumerator, and whose Slice returns a SubsetView over a checked range.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal abstract partial class ObjectListBase2 : IEnumerable
{
    private sealed class RangeEnumerator : EnumeratorBase
    {
        private readonly ObjectListBase2 list;

        private readonly int start;

        private readonly int end;

        private int current = -1;

        /// <summary>
        /// end is exclusive, and current starts one before offset, so the first advance lands on
        /// offset; offset 2 with length 3 covers indexes 2, 3 and 4.
        /// </summary>
        internal RangeEnumerator(ObjectListBase2 owner, int offset, int length)
        {
            list = owner;
            start = offset;
            end = offset + length;
            current = offset - 1;
        }
    }

    internal abstract object GetBackingItems();

    [IndexerName("Items")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public abstract object this[int index]
    {
        get;
        set;
    }

    public abstract int Count();

    public abstract void CopyItems(int index, Array array, int arrayIndex, int length);

    protected ObjectListBase2()
    {
    }

    public virtual IEnumerator GetEnumerator()
    {
        // Enumerates the whole list as the range from 0 of length Count().
        return EnumerateRange(0, Count());
    }

    public virtual IEnumerator EnumerateRange(int offset, int length)
    {
        return new WrappedEnumerator(new RangeEnumerator(this, offset, length));
    }

    /// <summary>
    /// Rejects negative values and ranges that run past Count(). Offset 2 with length 3 needs a
    /// Count() of at least 5, and an empty slice at Count() is allowed.
    /// </summary>
    public ObjectListBase2 Slice(int offset, int length)
    {
        if (offset < 0 || length < 0 || offset + length > Count())
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301367823));
        }
        return new SubsetView(this, offset, length);
    }
}
