using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Stores a sequence of byte segments in one list together with their start offsets.
/// </summary>
internal sealed partial class SegmentedBuffer
{
    /// <summary>
    /// Event arguments describing a change to a segment.
    /// </summary>
    internal sealed class SegmentChangedArgs : EventArgs
    {
        /// <summary>
        /// Constructs event arguments for a segment change.
        /// </summary>
        /// <param name="kind">Type of change.</param>
        /// <param name="index">Index of the changed segment.</param>
        /// <param name="data">Segment data.</param>
        public SegmentChangedArgs(qjt kind, int index, byte[] data)
        {
            this.ChangeKind = kind;
            this.Index = index;
            this.Data = data;
        }

        /// <summary>
        /// Data of the changed segment.
        /// </summary>
        public byte[] Data;

        /// <summary>
        /// Type of change.
        /// </summary>
        public SegmentedBuffer.qjt ChangeKind;

        /// <summary>
        /// Index of the changed segment.
        /// </summary>
        public int Index;
    }

    /// <summary>
    /// The start offsets of the segments.
    /// </summary>
    private List<int> offsets = new List<int>();

    /// <summary>
    /// The segment data.
    /// </summary>
    private List<byte> data = new List<byte>();

    /// <summary>
    /// The number of segments.
    /// </summary>
    private int segmentCount;
    /// <summary>
    /// The flags.
    /// </summary>
    private byte flags;
    /// <summary>
    /// The start ticks.
    /// </summary>
    private long startTicks;
    /// <summary>
    /// The end ticks.
    /// </summary>
    private long endTicks;
    
    /// <summary>
    /// When archive is null, session is the owner notified of changes; if neither is set, no
    /// owner is notified.
    /// </summary>
    private ArchiveModel archive;
    private ScriptSession session;
    private EventHandler changed;

    


    /// <summary>
    /// Initializes a new instance of the <see cref="SegmentedBuffer" /> class.
    /// </summary>
    public SegmentedBuffer(ScriptSession session)
    {
        this.session = session;
    }

    internal SegmentedBuffer(ArchiveModel archive)
    {
        this.archive = archive;
    }

    internal SegmentedBuffer(byte flags)
    {
        this.flags = flags;
    }

    internal SegmentedBuffer(byte flags, ArchiveModel archive)
    {
        this.flags = flags;
        this.archive = archive;
    }

    /// <summary>
    /// Adds the changed event handler.
    /// </summary>
    /// <param name="handler">The handler.</param>
    public void AddChangedHandler(EventHandler handler)
    {
        // Lock-free subscribe: retries until no other thread replaced the delegate between the
        // read and the exchange.
        EventHandler eventHandler = changed;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref changed, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Removes the changed event handler.
    /// </summary>
    /// <param name="handler">The handler.</param>
    public void RemoveChangedHandler(EventHandler handler)
    {
        // Same compare-and-swap loop as subscribing, so concurrent removals are not lost.
        EventHandler eventHandler = changed;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange(ref changed, value, eventHandler2);
        } while (eventHandler != eventHandler2);
    }

    /// <summary>
    /// Gets the start ticks.
    /// </summary>
    /// <returns>The start ticks.</returns>
    public long GetStartTicks() => this.startTicks;

    /// <summary>
    /// Sets the start ticks.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetStartTicks(long value) => this.startTicks = value;

    /// <summary>
    /// Gets the end ticks.
    /// </summary>
    /// <returns>The end ticks.</returns>
    public long GetEndTicks() => this.endTicks;

    /// <summary>
    /// Sets the end ticks.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetEndTicks(long value) => this.endTicks = value;

    /// <summary>
    /// Gets the number of segments.
    /// </summary>
    /// <returns>The number of segments.</returns>
    public int GetSegmentCount() => this.segmentCount;

    /// <summary>
    /// Sets the number of segments.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetSegmentCount(int value) => this.segmentCount = value;

    /// <summary>
    /// Gets the flags.
    /// </summary>
    /// <returns>The flags.</returns>
    public byte GetFlags() => this.flags;

    /// <summary>
    /// Sets the flags.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetFlags(byte value) => this.flags = value;

    /// <summary>
    /// Gets a copy of the segment offsets.
    /// </summary>
    /// <returns>The offsets.</returns>
    public int[] ToOffsetArray() => this.offsets.ToArray();

    /// <summary>
    /// Gets the offsets list.
    /// </summary>
    /// <returns>The offsets list.</returns>
    internal List<int> GetOffsetList() => this.offsets;

    /// <summary>
    /// Sets the offsets.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void SetOffsets(int[] value)
    {
        this.offsets.Clear();
        this.offsets.AddRange(value);
        // Offsets replace the list wholesale; segmentCount is not changed here and must be kept
        // consistent by the caller.
        this.MarkModified();
    }

    /// <summary>
    /// Gets a copy of the data.
    /// </summary>
    /// <returns>The data.</returns>
    public byte[] ToDataArray() => this.data.ToArray();

    /// <summary>
    /// Gets the data list.
    /// </summary>
    /// <returns>The data list.</returns>
    internal List<byte> GetDataList() => this.data;

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void SetData(byte[] value)
    {
        this.data.Clear();
        this.data.AddRange(value);
        this.MarkModified();
    }

    /// <summary>
    /// Gets the archive.
    /// </summary>
    /// <returns>The archive.</returns>
    internal ArchiveModel GetPrimaryWriter() => this.archive;

    /// <summary>
    /// Gets the start and length of a segment.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="start">The start.</param>
    /// <param name="length">The length.</param>
    public void GetSegmentRange(int index, out int start, out int length)
    {
        CheckIndex(index);
        var next = index + 1;
        // A zero offset marks an empty slot, so the search skips forward to the next nonzero
        // offset to find the segment end.
        for (; next < this.GetSegmentCount() && this.ToOffsetArray()[next] == 0; next++) ;
        length = this.ToOffsetArray()[next] - this.ToOffsetArray()[index];
        // Offsets are 1-based, so one is subtracted to get the data index; for offsets {1,4,9},
        // segment 1 starts at 3 with length 5.
        start = this.ToOffsetArray()[index] - 1;
    }

    /// <summary>
    /// Appends a segment.
    /// </summary>
    /// <param name="segment">The segment.</param>
    public void AppendSegment(byte[] segment)
    {
        // The first append seeds the sentinel offset 1, so the list always holds one more entry
        // than there are segments.
        if (this.offsets.Count == 0)
        {
            this.offsets.Add(1);
        }

        this.data.AddRange(segment);
        // Each new end offset is the previous end plus the segment length; appending 3 bytes after
        // {1} gives {1,4}.
        this.offsets.Add(this.offsets[this.offsets.Count - 1] + segment.Length);

        this.segmentCount++;
        this.MarkModified();
        if (this.changed != null)
        {
            // Handlers are invoked after the state is updated, so they see the new segment count.
            this.changed(this, new SegmentChangedArgs(qjt.Added, this.GetSegmentCount() - 1, segment));
        }
    }

    /// <summary>
    /// Replaces the segment at the specified index.
    /// </summary>
    /// <param name="segment">The segment.</param>
    /// <param name="index">The index.</param>
    public void ReplaceSegment(byte[] segment, int index)
    {
        int i;
        int newDataSize;
        int capacity;
        CheckIndex(index);

        if (segment == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580568963));
        }

        // Read before the offsets are shifted, so origCount reflects the old segment length.
        var end = this.offsets[index + 1];
        var start = this.offsets[index];
        int origCount = end - start;

        int diff = segment.Length - origCount;

        // Update the ends
        for (i = index + 1; i < this.offsets.Count; i++)
        {
            // Every later offset shifts by the size difference; replacing 3 bytes with 5 adds 2 to
            // each.
            this.offsets[i] += diff;
        }

        // Reserve space if needed
        newDataSize = this.data.Count + segment.Length;
        capacity = this.data.Capacity;
        if (capacity < newDataSize)
        {
            // Grows capacity once up front so the remove and insert below do not reallocate
            // repeatedly.
            this.data.Capacity = newDataSize;
        }

        // Replace the data
        this.data.RemoveRange(this.offsets[index] - 1, end - start);
        // The start offset is unchanged by the shift above, so the same 1-based position is used
        // for both remove and insert.
        this.data.InsertRange(this.offsets[index] - 1, segment);

        this.MarkModified();
        if (this.changed != null)
        {
            this.changed(this, new SegmentChangedArgs(qjt.Replaced, index, segment));
        }
    }

    /// <summary>
    /// Removes the segment at the specified index.
    /// </summary>
    public void RemoveSegment(int index)
    {
        CheckIndex(index);

        var end = this.offsets[index + 1];
        var start = this.offsets[index];

        // Update the ends
        for (var i = index + 1; i < this.offsets.Count - 1; i++)
        {
            // Each later offset becomes the previous offset plus the next segment's length,
            // closing the gap left by the removed segment.
            this.offsets[i] = this.offsets[i - 1]
                    + (this.offsets[i + 1] - this.offsets[i]);
        }

        // Remove the last item
        this.offsets.RemoveAt(this.offsets.Count - 1);

        // Remove the data
        this.data.RemoveRange(start - 1, end - start);
        // The removed event carries null data, since the bytes are gone.
        this.segmentCount--;

        this.MarkModified();
        if (this.changed != null)
        {
            this.changed(this, new SegmentChangedArgs(qjt.Removed, index, null));
        }
    }
    /// <summary>
    /// Returns a copy, so changes to the result do not affect the buffer.
    /// </summary>
    public byte[] ReadSegment(int index)
    {
        int start;
        int length;
        this.GetSegmentRange(index, out start, out length);
        return this.data.GetRange(start, length).ToArray();
    }

    /// <summary>
    /// Copies the state of the passed buffer to this instance.
    /// </summary>
    /// <param name="source">The source.</param>
    internal void CopyFrom(SegmentedBuffer source)
    {
        this.segmentCount = source.segmentCount;
        // Both lists are cleared before copying, so this buffer's old contents never mix with the
        // source's.
        if (this.offsets.Count != 0)
        {
            this.offsets.Clear();
        }
        this.offsets.AddRange(source.offsets);
        this.flags = source.flags;
        if (this.data.Count != 0)
        {
            this.data.Clear();
        }
        this.data.AddRange(source.data);
        this.startTicks = source.startTicks;
        this.endTicks = source.endTicks;

        this.MarkModified();
    }

    /// <summary>
    /// Check for a valid segment index.
    /// </summary>
    /// <param name="index">The index.</param>
    private void CheckIndex(int index)
    {
        if (index >= 0 && index <= this.segmentCount - 1)
        {
            return;
        }

        // Accepted indices are 0 to segmentCount - 1; anything else goes to the range-error
        // helper.
        ExceptionHelper2.ajoi(index, 0, this.segmentCount - 1);
    }

    /// <summary>
    /// Notifies the owner that this instance changed.
    /// </summary>
    private void MarkModified()
    {
        if (this.archive != null)
        {
            this.archive.__n926dca741a8e52bf50eede3d();
        }
        else
        {
            // Used only when no archive was given; a buffer built from flags alone has neither
            // owner.
            this.session?.BeginUpdate();
        }
    }
}
