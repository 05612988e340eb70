/*
 * Splits an enumerator of cursors into runs of consecutive items that share a row index.
 * LoadNextGroup fills a queue with one run, DequeueItem takes items from that queue, and
 * GetCurrent returns the item taken last. Rows 1,2,1 give three groups, because only neighbouring
 * items are joined.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Walks a sequence of cursors in groups of consecutive items sharing the same row index.
/// </summary>
internal sealed class GroupedCursor
{
    /// <summary>
    /// -1 means no item has been read ahead; any other value is the row index of source.Current,
    /// which is the first item of the next group.
    /// </summary>
    private int groupRowIndex;
    private IEnumerator<GridCursor> source;
    private GridCursor current;
    private Queue<GridCursor> group = new Queue<GridCursor>();

    internal GroupedCursor(IEnumerator<GridCursor> source)
    {
        this.source = source;
        Restart();
    }

    internal void Restart()
    {
        group.Clear();
        source.Reset();
        groupRowIndex = -1;
        current = null;
    }

    internal bool LoadNextGroup()
    {
        current = null;
        group.Clear();
        bool hasItem = true;
        if (groupRowIndex == -1)
        {
            hasItem = source.MoveNext();
            if (hasItem)
            {
                groupRowIndex = source.Current.GetRowIndex();
            }
        }
        bool sameRow;
        do
        {
            if (!hasItem)
            {
                break;
            }
            group.Enqueue(source.Current);
            hasItem = source.MoveNext();
            sameRow = hasItem && groupRowIndex == source.Current.GetRowIndex();
        } while (sameRow);
        if (!hasItem)
        {
            groupRowIndex = -1;
        }
        else
        {
            groupRowIndex = source.Current.GetRowIndex();
        }
        // For rows 1,1,2, the first call queues two items and leaves the row-2 item pending. The
        // second call queues that item and reaches the end. The third call finds nothing and
        // returns false.
        return hasItem || group.Count != 0;
    }

    internal bool DequeueItem()
    {
        if (group.Count != 0)
        {
            current = group.Dequeue();
            return true;
        }
        current = null;
        return false;
    }

    internal GridCursor GetCurrent()
    {
        if (current != null)
        {
            return current;
        }
        throw new InvalidOperationException(StringDecoder2.GetString(1580688236));
    }
}
