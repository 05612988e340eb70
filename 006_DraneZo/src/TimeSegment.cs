/*
 * A record spanning a start and length handled by RecordBase, which also holds an index and a list
 * of RangeTable4 items.
 */
using System.Collections.Generic;

internal sealed class TimeSegment : RecordBase
{
    private int index;
    private readonly List<RangeTable4> items = new List<RangeTable4>();

    internal TimeSegment(long start, long length) : base(start, length)
    {
    }

    internal int GetIndex()
    {
        return index;
    }

    private void SetIndex(int value)
    {
        index = value;
    }

    /// <summary>
    /// Returns a new array on each call, so callers cannot change the list through it.
    /// </summary>
    internal RangeTable4[] GetItems()
    {
        return items.ToArray();
    }
}
