/*
 * Holds an ordered list of TextSegment objects addressed by 1-based positions and notifies
 * subscribers through two multicast handlers, one raised when a segment is added or inserted and
 * one when a segment is removed through RemoveAt or Remove. Handlers are attached and detached
 * with lock-free compare-and-swap loops. The quiet removal paths and Clear change the list without
 * raising any handler. Enumeration and copying walk the backing list in its stored order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
namespace DraneZo.Text;
public sealed class TextSegmentCollection : ICollection<TextSegment>, IEnumerable<TextSegment>, IEnumerable
{
    private SegmentChangedHandler segmentAdded;

    private SegmentChangedHandler segmentRemoved;

    private readonly List<TextSegment> segments = new List<TextSegment>();

    private readonly object syncRoot = new object();

    internal TextSegmentCollection()
    {
    }

    internal void AddSegmentAddedHandler(SegmentChangedHandler handler)
    {
        // Reads the field once, builds a new combined delegate and swaps it in only if the field
        // still holds what was read; if another thread changed it meanwhile, the loop retries with
        // the newer value so neither registration is lost.
        SegmentChangedHandler current = segmentAdded;
        SegmentChangedHandler previous;
        do
        {
            previous = current;
            SegmentChangedHandler combined = (SegmentChangedHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref segmentAdded, combined, previous);
        }
        while ((object)current != previous);
    }

    internal void RemoveSegmentAddedHandler(SegmentChangedHandler handler)
    {
        SegmentChangedHandler current = segmentAdded;
        SegmentChangedHandler previous;
        do
        {
            previous = current;
            // Removing a handler that is not attached leaves the delegate unchanged, and removing
            // the last one yields null.
            SegmentChangedHandler remaining = (SegmentChangedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref segmentAdded, remaining, previous);
        }
        while ((object)current != previous);
    }

    internal void AddSegmentRemovedHandler(SegmentChangedHandler handler)
    {
        SegmentChangedHandler current = segmentRemoved;
        SegmentChangedHandler previous;
        do
        {
            previous = current;
            SegmentChangedHandler combined = (SegmentChangedHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref segmentRemoved, combined, previous);
        }
        while ((object)current != previous);
    }

    internal void RemoveSegmentRemovedHandler(SegmentChangedHandler handler)
    {
        SegmentChangedHandler current = segmentRemoved;
        SegmentChangedHandler previous;
        do
        {
            previous = current;
            SegmentChangedHandler remaining = (SegmentChangedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref segmentRemoved, remaining, previous);
        }
        while ((object)current != previous);
    }

    internal IEnumerable<TextSegment> GetSegments()
    {
        return segments;
    }

    public int Count => segments.Count;

    public object SyncRoot => syncRoot;

    public bool IsSynchronized => false;

    public bool IsReadOnly => false;

    public void Add(TextSegment segment)
    {
        segments.Add(segment);
        // Handlers run after the list already contains the segment, so Count and the indexer
        // include it.
        if (segmentAdded != null)
        {
            segmentAdded(this, new SegmentEventArgs(segment));
        }
    }

    /// <summary>
    /// Index is 1-based: RemoveAt(1) removes segments[0], and 0 makes the list indexer throw.
    /// </summary>
    internal void RemoveAt(int index)
    {
        TextSegment textSegment = segments[index - 1];
        // heqy runs on the segment before it leaves the list, and only on this notifying path.
        textSegment.heqy();
        // Removal goes by value, so with duplicates the first equal entry is removed, which may
        // sit before the given position.
        segments.Remove(textSegment);
        if (segmentRemoved != null)
        {
            segmentRemoved(this, new SegmentEventArgs(textSegment));
        }
    }

    /// <summary>
    /// Same 1-based lookup as RemoveAt, but without heqy or the removed handlers.
    /// </summary>
    internal void RemoveAtQuietly(int index)
    {
        TextSegment item = segments[index - 1];
        segments.Remove(item);
    }

    internal bool TryRemoveQuietly(TextSegment segment)
    {
        if (segments.Contains(segment))
        {
            // Converts the 0-based list position to the 1-based index: an item at list position 2
            // becomes index 3.
            RemoveAtQuietly(segments.IndexOf(segment) + 1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A null segment is ignored with no event. For a non-null one, index Count + 1 appends and
    /// index 1 inserts at the front.
    /// </summary>
    internal void InsertAt(int index, TextSegment segment)
    {
        if (segment == null)
        {
            return;
        }
        segments.Insert(index - 1, segment);
        if (segmentAdded != null)
        {
            segmentAdded(this, new SegmentEventArgs(segment));
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        // Wraps the List enumerator, so changing the collection mid-loop makes the next MoveNext
        // throw InvalidOperationException.
        return new SegmentEnumerator(segments);
    }

    public IEnumerator<TextSegment> GetEnumerator()
    {
        return new SegmentEnumerator(segments);
    }

    /// <summary>
    /// Copies in list order starting at array[index]; the array must have room for Count items from
    /// that slot.
    /// </summary>
    public void CopyTo(TextSegment[] array, int index)
    {
        foreach (TextSegment item in GetSegments())
        {
            array.SetValue(item, index++);
            if (item.herk() != null)
            {
                item.herk();
            }
        }
    }

    internal void CopyItemsTo(TextSegment[] array, int index)
    {
        foreach (TextSegment item in GetSegments())
        {
            array.SetValue(item, index++);
            if (item.herk() != null)
            {
                item.herk();
            }
        }
    }

    public TextSegment this[int index]
    {
        get
        {
            // Valid indexes run from 1 through Count; with three segments, 0 and 4 both throw.
            if (index <= 0 || index > segments.Count)
            {
                throw new IndexOutOfRangeException(ResourceStrings.GetText(-924015666));
            }
            return segments[index - 1];
        }
    }

    internal TextSegment GetAt(int index)
    {
        if (index <= 0 || index > segments.Count)
        {
            throw new IndexOutOfRangeException(ResourceStrings.GetText(-924015666));
        }
        return segments[index - 1];
    }

    /// <summary>
    /// Empties the list without calling heqy or raising the removed handlers.
    /// </summary>
    public void Clear()
    {
        segments.Clear();
    }

    public bool Contains(TextSegment item)
    {
        return segments.Contains(item);
    }

    public bool Remove(TextSegment item)
    {
        if (segments.Contains(item))
        {
            // Goes through RemoveAt so a removal by value also calls heqy and raises the removed
            // handlers.
            RemoveAt(segments.IndexOf(item) + 1);
            return true;
        }
        return false;
    }

    private sealed class SegmentEnumerator : IEnumerator<TextSegment>, IEnumerator, IDisposable
    {
        private IEnumerator<TextSegment> inner;

        private int position;

        public SegmentEnumerator(List<TextSegment> list)
        {
            inner = list.GetEnumerator();
        }

        public bool MoveNext()
        {
            position++;
            return inner.MoveNext();
        }

        public void Reset()
        {
            inner.Reset();
            position = 0;
        }

        object IEnumerator.Current => inner.Current;

        public TextSegment Current => inner.Current;

        public void Dispose()
        {
        }
    }

    internal sealed class SegmentEventArgs : EventArgs
    {
        public readonly TextSegment Segment;

        public SegmentEventArgs(TextSegment segment)
        {
            Segment = segment;
        }
    }

    internal delegate void SegmentChangedHandler(object sender, SegmentEventArgs e);
}
