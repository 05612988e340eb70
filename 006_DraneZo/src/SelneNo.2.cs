/*
 * Keeps timers in a static doubly linked list rooted at Head, with bpfn as the next link and bpfm
 * as the previous link. GetNextDelay sorts the list first and then walks it. Entries already due
 * get their callback invoked and force the delay to zero; otherwise the smallest remaining time is
 * returned. A factory call creates a disposable reader from a delegate, and a table header record
 * is read in a fixed layout.
 */
using System;
using System.IO;

internal sealed class TimerQueue : SchedulerBase
{
    /// <summary>
    /// Shared by all instances; the static methods below operate on this list.
    /// </summary>
    public static TimerEntry Head;

    public TimerQueue()
    {
        Register(this);
    }

    protected static void Register(TimerQueue queue)
    {
    }

    /// <summary>
    /// Stops at the first entry whose bpfo is set; an empty list gives false.
    /// </summary>
    public static bool HasFlaggedEntry()
    {
        for (TimerEntry entry = Head; entry != null; entry = entry.bpfn)
        {
            if (entry.bpfo)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Bottom-up merge sort over the linked list. Runs of 1, 2, 4 and so on are merged pass by pass
    /// until a pass makes at most one merge, meaning the list is one run. The order is bpfq
    /// descending, then bpfp ascending: (bpfq, bpfp) pairs (1,5), (3,9), (3,2) end up as (3,2),
    /// (3,9), (1,5).
    /// </summary>
    public static void SortEntries()
    {
        TimerEntry list = Head;
        if (list == null)
        {
            return;
        }
        int runSize = 1;
        while (true)
        {
            TimerEntry left = list;
            list = null;
            TimerEntry tail = null;
            int merges = 0;
            TimerEntry right;
            for (; left != null; left = right)
            {
                merges++;
                right = left;
                int leftCount = 0;
                // Moves right past up to runSize entries; leftCount comes out short when the list
                // ends first.
                for (int step = 0; step < runSize; step++)
                {
                    leftCount++;
                    right = right.bpfn;
                    if (right == null)
                    {
                        break;
                    }
                }
                int rightCount = runSize;
                // Merges until the left run is used up and the right run is either used up or has
                // reached the end of the list.
                while (leftCount > 0 || rightCount > 0 && right != null)
                {
                    TimerEntry next;
                    // On equal bpfq, the left entry is taken when its bpfp is not larger, so equal
                    // entries keep their order.
                    if (leftCount == 0)
                    {
                        next = right;
                        right = right.bpfn;
                        rightCount--;
                    }
                    else if (rightCount == 0 || right == null || left.bpfq > right.bpfq || left.bpfq == right.bpfq && left.bpfp <= right.bpfp)
                    {
                        next = left;
                        left = left.bpfn;
                        leftCount--;
                    }
                    else
                    {
                        next = right;
                        right = right.bpfn;
                        rightCount--;
                    }
                    if (tail != null)
                    {
                        tail.bpfn = next;
                    }
                    else
                    {
                        list = next;
                    }
                    // Rebuilds the previous link as each node is appended.
                    next.bpfm = tail;
                    tail = next;
                }
            }
            // Ends the list after the last node. tail is set here, because Head was non-null.
            tail.bpfn = null;
            if (merges <= 1)
            {
                break;
            }
            runSize *= 2;
        }
        // The first node has no predecessor.
        list.bpfm = null;
        Head = list;
    }

    /// <summary>
    /// Returns 1e9 when the list is empty.
    /// </summary>
    public static double GetNextDelay()
    {
        SortEntries();
        TimerEntry entry = Head;
        double now = Clock.crhg();
        double delay = 1e+09;
        TimerEntry next;
        for (; entry != null; entry = next)
        {
            // The successor is read before the callback runs, so the walk continues from the link
            // that existed before the call.
            next = entry.bpfn;
            // Example: bpfp 10.5 with now at 10 gives 0.5. A time at or before now counts as due.
            double remaining = entry.bpfp - now;
            if (remaining <= 0d)
            {
                delay = 0d;
                if (entry.bpfl != null)
                {
                    entry.bpfl.__nd02242b37f9d2d034b267e15();
                }
            }
            else if (delay > remaining)
            {
                delay = remaining;
            }
        }
        return delay;
    }
}

internal static class DisposableFactory
{
    /// <summary>
    /// Gets a delegate from the generic factory with short as the type argument, then passes all
    /// four arguments straight to it and returns its result.
    /// </summary>
    public static IDisposable Create(OwnerContext2 owner, ReaderSettings settings, Stream stream, bool leaveOpen)
    {
        Func<OwnerContext2, ReaderSettings, Stream, bool, IDisposable> factory = GenericFactory<Func<OwnerContext2, ReaderSettings, Stream, bool, IDisposable>>.cfog<short>();
        return factory(owner, settings, stream, leaveOpen);
    }
}

internal sealed class TableHeader : RecordBase
{
    public short Width;
    public short Height;
    public short Depth;
    public int Offset;
    public short Stride;
    public short Columns;
    public short Rows;
    public short Format;
    public short Kind;
    public short Count;
    public int Size;

    public override string GetLabel()
    {
        return StringTable.bjbg(391401401);
    }

    /// <summary>
    /// Reads in a fixed order matching the record layout: seven values (Offset through cslo), then
    /// Format and Kind, five skipped values, then Count and Size. Moving any read shifts every
    /// field after it.
    /// </summary>
    public override void ReadFields()
    {
        __n8c4e0097ae2404eb2770664a();
        Width = ValueReader.csln();
        Height = ValueReader.csln();
        Depth = ValueReader.csln();
        Offset = ValueReader.cslo();
        Stride = ValueReader.csln();
        Columns = ValueReader.csln();
        Rows = ValueReader.csln();
        Format = ValueReader.__nb70bf1dac42b1d006bda2166();
        Kind = ValueReader.__nb70bf1dac42b1d006bda2166();
        for (int skipped = 0; skipped < 5; skipped++)
        {
            ValueReader.cslr();
        }
        Count = ValueReader.__nb70bf1dac42b1d006bda2166();
        Size = ValueReader.__n08676cd864a77f28af4ec3da();
    }

    /// <summary>
    /// Appends Width, Height, Depth, Offset, Count and Size after labels from the string table; the
    /// other fields are not included.
    /// </summary>
    public override string ToString()
    {
        string text = base.ToString();
        text = text + StringTable.bjbg(391222905) + Width.ToString() + StringTable.bjbg(391222923) + Height.ToString() + StringTable.bjbg(391222916) + Depth.ToString() + StringTable.bjbg(391222932) + Offset.ToString();
        text = text + StringTable.bjbg(391222971) + Count.ToString() + StringTable.bjbg(391222982) + Size.ToString();
        return text;
    }
}
