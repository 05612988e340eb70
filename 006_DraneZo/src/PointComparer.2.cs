/// <summary>
/// Orders SegmentNode values by Right ascending, then by Top descending when Right is equal; each
/// side comes from its object argument, or from the paired double when the object is
/// ValueConverter2.cpzb.
/// </summary>
internal sealed class PointComparer : ComparerBase {
    public override double Compare(double a, object b,
        double c, object d) {
        SegmentNode e = d == ValueConverter2.cpzb ? (SegmentNode) (object) c : (SegmentNode) d;
        SegmentNode f = b == ValueConverter2.cpzb ? (SegmentNode) (object) a : (SegmentNode) b;
        if (f.Right < e.Right) return -1;
        if (f.Right > e.Right) return 1;
        if (f.Right == e.Right) {
            if (f.Top > e.Top) return -1;
            if (f.Top < e.Top) return 1;
        }

        return 0;
    }

    public static PointComparer Instance;
}
