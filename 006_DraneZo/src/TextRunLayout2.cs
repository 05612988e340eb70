/*
 * Collects a run of text segments in parallel lists, with one entry per AddSegment call. It also
 * keeps the run's text, a closed flag and an origin. An entry with code -1 is a spacer: its width
 * and height are stored as 0 and become the run's start and end offsets instead. ComputeOffsets
 * lays the lengths out along x from the origin, and GetTotalLength triggers this lazily. Build
 * turns the entries into a FlaggedNode through a ChannelBuilder, giving spacer entries no channel
 * entry.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class TextRunLayout2 {
    private TextFont font;
    private string text;
    /// <summary>
    /// Index i in each list describes the same segment, so every list must grow together, as
    /// AddSegment does.
    /// </summary>
    private IList<int> firsts = new List<int>();
    private IList<int> seconds = new List<int>();
    private IList<int> codes = new List<int>();
    private IList<GraphicsPath2> paths = new List<GraphicsPath2>();
    private IList<float> lengths = new List<float>();
    private IList<float> offsets = new List<float>();
    private IList<float> widths = new List<float>();
    private IList<float> heights = new List<float>();
    /// <summary>
    /// Only ComputeOffsets fills this list. GetTotalLength treats an empty list as not yet
    /// computed.
    /// </summary>
    private IList<float> positions = new List<float>();
    private bool rightToLeft;
    private bool closed;
    private float totalLength;
    private float startOffset;
    private float endOffset;
    private PointF origin;
    
    internal TextRunLayout2(TextFont font, bool rightToLeft) {
        this.font = font;
        this.rightToLeft = rightToLeft;
    }
    
    internal string GetText() {
        return text;
    }
    
    internal TextFont GetSource() {
        return font;
    }
    
    internal IList<int> GetCodes() {
        return codes;
    }
    
    internal IList<float> GetLengths() {
        return lengths;
    }
    
    internal IList<float> GetOffsets() {
        return offsets;
    }
    
    internal float GetStartOffset() {
        return this.startOffset;
    }
    
    internal void SetStartOffset(float value) {
        startOffset = value;
    }
    
    internal IList<float> GetWidths() {
        return widths;
    }
    
    internal float GetEndOffset() {
        return this.endOffset;
    }
    
    internal void SetEndOffset(float value) {
        endOffset = value;
    }
    
    internal IList<float> GetHeights() {
        return heights;
    }
    
    internal bool GetIsClosed() {
        return closed;
    }
    
    internal PointF GetOrigin() {
        return origin;
    }
    
    internal void SetOrigin(PointF value) {
        origin = value;
    }
    
    /// <summary>
    /// Example: AddSegment(1, 1, -1, 5, 2, 3, 4, null, false) stores width 0 and height 0, sets the
    /// start offset to 3 and the end offset to 4. Each call overwrites the closed flag.
    /// </summary>
    internal void AddSegment(int first, int second, int code, float length, float offset, float width, float height, GraphicsPath2 path, bool isClosed) {
        firsts.Add(first);
        seconds.Add(second);
        codes.Add(code);
        lengths.Add(length);
        offsets.Add(offset);
        widths.Add(code == -1 ? (float) .0f : width);
        if (code == -1) {
            SetStartOffset(width);
        }
        
        heights.Add(code == -1 ? (float) .0f : height);
        if (code == -1) {
            SetEndOffset(height);
        }
        
        paths.Add(path);
        closed = isClosed;
    }
    
    internal void AppendText(string value, bool isClosed) {
        text = text + value;
        closed = isClosed;
    }
    
    internal void AppendSizedText(string value, float length, float offset, bool isClosed) {
        text = text + value;
        // This adds a spacer with width and height 0, so it also resets both start and end offsets
        // to 0.
        AddSegment(1, 1, -1, length, offset, 0f, 0f, (GraphicsPath2) null, isClosed);
        closed = isClosed;
    }
    
    /// <summary>
    /// The offsets are compared with float Equals, so they must match exactly. Otherwise the run
    /// can merge only when both the last stored path and the given path are non-null.
    /// </summary>
    internal bool CanMerge(float start, float end, GraphicsPath2 path) {
        return (GetStartOffset().Equals(start) && GetEndOffset().Equals(end)) || (paths.Count > 0 && paths[paths.Count - 1] != null && path != null);
    }
    
    /// <summary>
    /// Returns true at the first length that is zero or more. It returns false when every length is
    /// below zero or the list is empty.
    /// </summary>
    internal bool HasNegativeLength() {
        foreach (float length in lengths) {
            if (length >= 0f) {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// An entry is blank only when its code is negative, its length is exactly -1 and its width and
    /// height are 0. The method returns true at the first non-blank entry, and false when all
    /// entries are blank or there are none.
    /// </summary>
    internal bool HasNoVisibleSegment() {
        for (int i = 0; i < lengths.Count; ++i) {
            if (codes[i] >= 0 || !lengths[i].Equals(-1f) || !widths[i].Equals(0f) || !heights[i].Equals(0f)) {
                return true;
            }
        }
        return false;
    }
    
    internal void ComputeOffsets() {
        // Lengths of -1 use the entry's offset instead. Example with origin 10 and lengths [5, -1
        // with offset 3]: left to right gives positions [10, 15] and total 8. Right to left gives
        // positions [10, 5], extent 2 and total -8.
        float position = this.GetOrigin().X;
        float direction = (rightToLeft ? -1 : 1);
        float extent = position;
        for (int i = 0; i < lengths.Count; i++) {
            float length = (lengths[i].Equals(-1f) ? offsets[i] : lengths[i]);
            extent = (rightToLeft ? System.Math.Min(extent, position - length) : System.Math.Max(extent, position + length));
            positions.Add(position);
            position += direction * length;
        }
        // This is signed: it is negative for right-to-left runs, and GetTotalLength returns its
        // absolute value.
        this.totalLength = extent - this.GetOrigin().X;
    }
    
    internal float GetTotalLength() {
        // With no segments, positions stays empty, so every call recomputes and the total stays 0.
        if (positions.Count == 0) {
            ComputeOffsets();
        }
        
        return System.Math.Abs(totalLength);
    }
    
    internal FlaggedNode Build(bool createEmpty) {
        // With no entries, or only blank ones, no builder is made: the result is a bare node
        // carrying the closed flag, or null when createEmpty is false.
        if (!HasNoVisibleSegment()) {
            return createEmpty ? new FlaggedNode(closed) : null;
        }
        
        ChannelData.ChannelBuilder builder = new ChannelData.ChannelBuilder();
        for (int i = 0; i < lengths.Count; ++i) {
            ChannelData.ChannelEntry entry = null;
            // Spacer entries pass a null entry but still add their length, zero width and height,
            // and path, so the builder stays aligned with the lists.
            if (codes[i] != -1) {
                entry = new ChannelData.ChannelEntry();
                entry.SetFirst(firsts[i]);
                entry.SetSecond(seconds[i]);
                entry.SetThird(codes[i]);
            }
            
            PathDataCodec pathData = paths[i] != null ? new PathDataCodec(paths[i]) : null;
            builder.Add(entry, lengths[i], widths[i], heights[i], pathData);
        }
        
        return new FlaggedNode(builder, closed);
    }
}
