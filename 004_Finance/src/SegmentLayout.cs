/*
 * Sizes fixed-width segments from the revision number of a blinding context, then pads and writes
 * segments to that width. Initialize must run before any other member, because it stores the
 * context and sets both counts. ResolveSegment relies on the same context for its key and version.
 */
using System;

internal sealed class SegmentLayout
{
    private BlindingContext _context;

    private int _revision;

    private int _startCount;

    private int _endCount;

    public SegmentLayout()
    {
    }

    public void Initialize(bool densityAdjusted, BlindingContext context)
    {
        _context = context;
        _revision = _context.GetVersion().GetRevisionNumber();
        this.SetStartCount(CalculateStartCount(_revision, densityAdjusted));
        this.SetEndCount(CalculateEndCount(_revision, densityAdjusted));
    }

    public int GetStartCount()
    {
        return this._startCount;
    }

    private void SetStartCount(int value)
    {
        this._startCount = value;
    }

    public int GetEndCount()
    {
        return this._endCount;
    }

    private void SetEndCount(int value)
    {
        this._endCount = value;
    }

    private static int CalculateStartCount(int revision, bool densityAdjusted)
    {
        // Unadjusted, the start count rounds revision/8 up and the end count rounds (revision-1)/8
        // down, so revision 10 gives 2 and 1. Density adjustment swaps the two.
        if (!densityAdjusted)
        {
            return (revision + 7) / 8;
        }

        return (revision - 1) / 8;
    }

    private static int CalculateEndCount(int revision, bool densityAdjusted)
    {
        if (!densityAdjusted)
        {
            return (revision - 1) / 8;
        }

        return (revision + 7) / 8;
    }

    public BufferSegment CreateSegment(byte[] data, int offset, int count)
    {
        return new BufferSegment(1, data, offset, count);
    }

    public int WriteSegment(BufferSegment segment, byte[] buffer, int offset)
    {
        // Zero-fills the gap before the segment so its bytes end at EndCount. A segment longer
        // than EndCount makes num negative, and Array.Clear then throws.
        int num = this.GetEndCount() - segment.GetLength();
        Array.Clear(buffer, offset, num);
        offset += num;
        segment.Process(buffer, offset);
        // Returns the fixed width rather than the segment's own length.
        return this.GetEndCount();
    }

    public BufferSegment ResolveSegment(BufferSegment segment)
    {
        return segment.Process(_context.GetKey(), _context.GetVersion());
    }
}
