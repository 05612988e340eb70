/*
 * Presents several TextBuffer instances as one read-only buffer holding their characters in order.
 * The constructor records each buffer as a Segment with its start and end offsets within the
 * whole. Single-character reads and range copies both map a global position to a segment through
 * FindSegmentIndex. That lookup tries the most recently used segment before scanning all of them,
 * which makes runs of nearby reads cheap.
 */
using System;
internal sealed class ChainedTextReader : TextBuffer {
    private readonly int length;
    private readonly ChainedTextReader.Segment[] segments;
    private int lastSegment;
    public ChainedTextReader(params TextBuffer[] buffers) {
        // At least one buffer is required, and GetEncoding also reads segments[0].
        if (buffers.Length == 0) {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580254579));
        }
        segments = new ChainedTextReader.Segment[buffers.Length];
        int offset = 0;
        for (int index = 0; index < buffers.Length; index++) {
            // The start argument is evaluated before the assignment updates offset, so each
            // segment covers [old offset, new offset). Buffers of lengths 3 and 5 give [0,3) and
            // [3,8), for a total length of 8.
            segments[index] = new ChainedTextReader.Segment(buffers[index], offset, offset = offset + buffers[index].Length());
        }
        length = offset;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Text.Encoding GetEncoding() {
        return segments[0].GetReader().GetEncoding();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int Length() {
        return length;
    }
    public override char this[int index] {
        get {
            // Negative indexes pass this check and are rejected inside FindSegmentIndex.
            if (index >= Length()) {
                throw new ArgumentOutOfRangeException();
            }
            ChainedTextReader.Segment segment = GetSegment(index);
            return segment.GetReader()[index - segment.GetStartOffset()];
        }
    }
    public override void CopyChars(int start, char[] destination, int destinationIndex, int count) {
        // Returning early also avoids looking up start + count - 1, which would fall before start.
        if (count == 0) {
            return;
        }
        int first = FindSegmentIndex(start);
        int offset, chunk;
        int last = FindSegmentIndex(start + count - 1);
        offset = start - segments[first].GetStartOffset();
        // Only the first segment is read from an inner offset, and every later one starts at 0.
        // With [0,3) and [3,8), start 2 and count 4 copy 1 char from the first segment and 3 from
        // the second.
        for (; first <= last; first++) {
            ChainedTextReader.Segment segment = segments[first];
            chunk = System.Math.Min(segment.GetLength() - offset, count);
            segment.GetReader().CopyChars(offset, destination, destinationIndex, chunk);
            offset = 0;
            destinationIndex += chunk;
            count -= chunk;
        }
    }
    public ChainedTextReader.Segment GetSegment(int index) {
        return segments[FindSegmentIndex(index)];
    }
    private int FindSegmentIndex(int position) {
        // Position equal to Length is past the last character and matches no segment, so it is
        // rejected here.
        if (position < 0 || position >= Length()) {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580254505));
        }
        ChainedTextReader.Segment segment = segments[lastSegment];
        if (position >= segment.GetStartOffset()) {
            if (position < segment.GetEndOffset()) {
                return lastSegment;
            }
        }
        // A zero-length segment never passes the half-open test, so it is skipped. The ranges
        // cover 0 to Length without gaps, so a position that passed the range check always finds a
        // match.
        int found = 0;
        for (int index = 0; index < segments.Length; index++) {
            segment = segments[index];
            if (position >= segment.GetStartOffset() && position < segment.GetEndOffset()) {
                found = index;
                break;
            }
        }
        lastSegment = found;
        return lastSegment;
    }
    internal struct Segment {
        private TextBuffer reader;
        private int startOffset;
        private int endOffset;
        public Segment(TextBuffer buffer, int start, int end) {
            // Assigns every field first, so all fields are definitely assigned before the setter
            // methods are called on this.
            this = default(ChainedTextReader.Segment);
            SetReader(buffer);
            SetStartOffset(start);
            SetEndOffset(end);
        }
        public TextBuffer GetReader() {
            return reader;
        }
        private void SetReader(TextBuffer buffer) {
            reader = buffer;
        }
        public int GetStartOffset() {
            return startOffset;
        }
        private void SetStartOffset(int start) {
            startOffset = start;
        }
        public int GetEndOffset() {
            return endOffset;
        }
        private void SetEndOffset(int end) {
            endOffset = end;
        }
        public int GetLength() {
            return GetEndOffset() - GetStartOffset();
        }
    }
}
