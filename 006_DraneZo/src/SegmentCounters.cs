/// <summary>
/// Holds one unsigned running count per path segment kind, including closes, smooth and
/// unrecognised segments, all set to zero on construction.
/// </summary>
internal sealed class SegmentCounters {
    public uint MoveCount;

    public uint LineCount;

    public uint CurveCount;

    public uint ArcCount;

    public uint CloseCount;

    public uint SmoothCount;

    public uint UnknownCount;

    public SegmentCounters() {
        MoveCount = 0u;
        LineCount = 0u;
        CurveCount = 0u;
        ArcCount = 0u;
        CloseCount = 0u;
        SmoothCount = 0u;
        UnknownCount = 0u;
    }
}
