/*
 * A read-only indexed list of uqe segments built from a ydn source's item stack. The constructor
 * walks the items in the enumerator's reverse order. Each segment pairs an item with the state and
 * call site that were current before it. A closing segment with a null item is appended, so the
 * count is always the number of items plus one.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class SegmentCollection : IIndexedList2<uqe>, IIndexedList<uqe>, IEnumerable<uqe>, IEnumerable
{
    private readonly List<uqe> segments;

    internal SegmentCollection(ExecutionContext context, CallSite callSite, ydn source, Value2 value)
    {
        segments = new List<uqe>(source.gdhf() + 1);
        grt state = new grt(context.alei());
        using (RefStack<ItemRef>.ReverseEnumerator enumerator = source.gdhb().CreateEnumerator())
        {
            while (enumerator.MoveNext())
            {
                ItemRef item = enumerator.Current;
                segments.Add(new uqe(item, state, callSite, value));
                // The next segment takes this item's call site and caco state. The value goes only
                // to the first segment.
                callSite = item.cacp();
                value = null;
                state = item.caco;
            }
        }

        // The closing segment carries the last item's state and call site but no item or value.
        segments.Add(new uqe(null, state, callSite, null));
    }

    public uqe this[int index] => segments[index];

    public int GetCount()
    {
        return segments.Count;
    }

    public IEnumerator<uqe> GetEnumerator()
    {
        return (IEnumerator<uqe>)segments.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
