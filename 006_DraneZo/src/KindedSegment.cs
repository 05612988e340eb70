/// <summary>
/// A Pair6 fixed at base (1, 15), tagged with a SegmentKind cast from an integer.
/// </summary>
internal sealed class KindedSegment : Pair6 {
    public KindedSegment(int a): base(1, 15) => kind = (SegmentKind)a;

    private SegmentKind kind;

    public SegmentKind GetKind() => kind;
}
