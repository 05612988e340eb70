/*
 * Packs an ordered list of byte segments end to end in one byte list. A parallel list holds
 * 1-based start offsets, as in a CFF INDEX: boundaries[0] is 1, and boundaries[k+1] is
 * boundaries[k] plus the length of segment k, so n segments use n+1 boundaries. Append, replace
 * and remove keep the data, the boundaries and segmentCount in step, then call NotifyOwner and
 * raise changed with a SegmentChangedArgs. The bulk setters and CopyFrom only notify the owner.
 * Edits made through the live lists from GetBoundaryList and GetDataList notify no one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Aspose.Font.Cff;

internal sealed partial class SegmentBuffer
{
    private int segmentCount;
    private byte kind;
    private long startPosition;
    private long endPosition;
    private readonly List<int> boundaries = new List<int>();
    private readonly List<byte> data = new List<byte>();
    private CffFontFace cffFontFace;
    private CffFont cffFont;
    private EventHandler changed;

    public SegmentBuffer(CffFont font)
    {
        this.cffFont = font;
    }

    internal SegmentBuffer(CffFontFace tableEnscroller)
    {
        this.cffFontFace = tableEnscroller;
    }

    /// <summary>
    /// Has no owner, so edits mark nothing changed.
    /// </summary>
    internal SegmentBuffer(byte @operator)
    {
        this.kind = @operator;
    }

    internal SegmentBuffer(byte @operator, CffFontFace tableEnscroller)
    {
        this.kind = @operator;
        this.cffFontFace = tableEnscroller;
    }

    public void AddChangedHandler(EventHandler value)
    {
        EventHandler handler = this.changed;
        EventHandler handler2;
        // The handler is combined onto a snapshot, and CompareExchange publishes the result only
        // if the field still holds that snapshot. If another thread changed the field in the
        // meantime, the loop retries with the new value, so concurrent subscriptions are not lost.
        do
        {
            handler2 = handler;
            var value2 = (EventHandler)Delegate.Combine(handler2, value);
            handler = Interlocked.CompareExchange(ref this.changed, value2, handler2);
        } 
        while ((object)handler != handler2);
    }

    public void RemoveChangedHandler(EventHandler value)
    {
        EventHandler handler = this.changed;
        EventHandler handler2;
        // Uses the same retry loop with Delegate.Remove. Removing a handler that was never added
        // leaves the list unchanged.
        do
        {
            handler2 = handler;
            var value2 = (EventHandler)Delegate.Remove(handler2, value);
            handler = Interlocked.CompareExchange(ref this.changed, value2, handler2);
        }
        while ((object)handler != handler2);
    }

    public long GetStartPosition()
    {
        return this.startPosition;
    }

    public void SetStartPosition(long value)
    {
        this.startPosition = value;
    }

    public long GetEndPosition()
    {
        return this.endPosition;
    }

    public void SetEndPosition(long value)
    {
        this.endPosition = value;
    }

    public int GetSegmentCount()
    {
        return this.segmentCount;
    }

    public void SetSegmentCount(int value)
    {
        this.segmentCount = value;
    }

    public byte GetKind()
    {
        return this.kind;
    }

    public void SetKind(byte value)
    {
        this.kind = value;
    }

    public int[] GetBoundaries()
    {
        return this.boundaries.ToArray();
    }

    internal List<int> GetBoundaryList()
    {
        return this.boundaries;
    }

    /// <summary>
    /// This does not change segmentCount, so the caller must keep one more boundary than there are
    /// segments.
    /// </summary>
    internal void SetBoundaries(int[] value)
    {
        this.boundaries.Clear();
        this.boundaries.AddRange(value);
        this.NotifyOwner();
    }

    public byte[] GetData()
    {
        return this.data.ToArray();
    }

    internal List<byte> GetDataList()
    {
        return this.data;
    }

    internal void SetData(byte[] value)
    {
        this.data.Clear();
        this.data.AddRange(value);
        this.NotifyOwner();
    }

    internal CffFontFace GetParent()
    {
        return this.cffFontFace;
    }

    public void GetSegmentRange(int index, out int start, out int valueLength)
    {
        this.CheckIndex(index);
        int i;
        // Zero boundaries after index are skipped, up to the final boundary at most, so a zero
        // folds into the segment before it. Example: with boundaries [1,4,6], index 1 gives a
        // length of 6-4=2 and a start of 3, the 0-based data offset.
        for (i = index + 1; i < this.GetSegmentCount() && this.GetBoundaries()[i] == 0; i++)
        {
        }

        valueLength = this.GetBoundaries()[i] - this.GetBoundaries()[index];
        start = this.GetBoundaries()[index] - 1;
    }

    public void AppendSegment(byte[] value)
    {
        // An empty boundary list first gets its leading 1. Example: appending 3 bytes and then 2
        // bytes to an empty buffer gives [1,4,6] and a segmentCount of 2.
        if (this.boundaries.Count == 0)
        {
            this.boundaries.Add(1);
        }

        this.data.AddRange(value);
        this.boundaries.Add(this.boundaries[this.boundaries.Count - 1] + value.Length);
        this.segmentCount++;
        this.NotifyOwner();
        if (this.changed != null)
        {
            this.changed(this, new SegmentChangedArgs(SegmentChangeKind.Added, this.GetSegmentCount() - 1, value));
        }
    }

    public void ReplaceSegment(byte[] value, int index)
    {
        this.CheckIndex(index);
        if (value == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(1905214075));
        }

        var oldEnd = this.boundaries[index + 1];
        var oldStart = this.boundaries[index];
        var shift = value.Length - (oldEnd - oldStart);
        int i;
        // Every later boundary moves by the length difference, and boundaries[index] stays put.
        // Example: replacing index 0 of [1,4,6] with 5 bytes gives a shift of 2 and [1,6,8].
        for (i = index + 1; i < this.boundaries.Count; i++)
        {
            this.boundaries[i] += shift;
        }

        var newCount = this.data.Count + value.Length;
        if (this.data.Capacity < newCount)
        {
            this.data.Capacity = newCount;
        }

        // The shift left boundaries[index] unchanged, so the same 0-based start serves both the
        // removal and the insert.
        this.data.RemoveRange(this.boundaries[index] - 1, oldEnd - oldStart);
        this.data.InsertRange(this.boundaries[index] - 1, value);
        this.NotifyOwner();
        if (this.changed != null)
        {
            this.changed(this, new SegmentChangedArgs(SegmentChangeKind.Replaced, index, value));
        }
    }

    public void RemoveSegment(int index)
    {
        this.CheckIndex(index);
        var end = this.boundaries[index + 1];
        var start = this.boundaries[index];
        // Each later boundary is rebuilt from the updated boundary before it plus the
        // still-original length of the next segment, so the loop must run upward; the final entry
        // is then dropped. Example: removing index 0 from [1,4,6,9] gives [1,3,6].
        for (var i = index + 1; i < this.boundaries.Count - 1; i++)
        {
            this.boundaries[i] = this.boundaries[i - 1] + (this.boundaries[i + 1] - this.boundaries[i]);
        }

        this.boundaries.RemoveAt(this.boundaries.Count - 1);
        this.data.RemoveRange(start - 1, end - start);
        this.segmentCount--;
        this.NotifyOwner();
        if (this.changed != null)
        {
            this.changed(this, new SegmentChangedArgs(SegmentChangeKind.Removed, index, null));
        }
    }

    public byte[] GetSegmentBytes(int index)
    {
        this.GetSegmentRange(index, out var start, out var valueLength);
        return this.data.GetRange(start, valueLength).ToArray();
    }

    internal void CopyFrom(SegmentBuffer other)
    {
        // Copies the count, kind, positions and list contents, but not the owner references or
        // handlers, then notifies this buffer's owner.
        this.segmentCount = other.segmentCount;
        if (this.boundaries.Count != 0)
        {
            this.boundaries.Clear();
        }

        this.boundaries.AddRange(other.boundaries);
        this.kind = other.kind;
        if (this.data.Count != 0)
        {
            this.data.Clear();
        }

        this.data.AddRange(other.data);
        this.startPosition = other.startPosition;
        this.endPosition = other.endPosition;
        this.NotifyOwner();
    }

    private void CheckIndex(int index)
    {
        if (index < 0 || index > this.segmentCount - 1)
        {
            ExceptionFactory.ThrowIndexOutOfRange(index, 0, this.segmentCount - 1);
        }
    }

    private void NotifyOwner()
    {
        // A CffFontFace owner takes precedence; the CffFont's mjz is called only when no face is
        // set.
        if (this.cffFontFace != null)
        {
            this.cffFontFace.MarkDirty();
        }
        else if (this.cffFont != null)
        {
            this.cffFont.mjz();
        }
    }

    /// <summary>
    /// Carries one edit to the changed handlers: the kind of change, the segment index, and the new
    /// bytes, which are null for a removal.
    /// </summary>
    internal sealed class SegmentChangedArgs : EventArgs
    {
        public byte[] data;

        public SegmentChangeKind changeKind;

        public int index;

        public SegmentChangedArgs(SegmentChangeKind operationType, int index, byte[] newValue)
        {
            this.changeKind = operationType;
            this.index = index;
            this.data = newValue;
        }
    }
}
