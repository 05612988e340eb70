/*
 * Abstract base that keeps an array of IPageList segments and derives a width for n items from the
 * segments' heights.
 */
using System;
using System.Linq;

internal abstract class SegmentScorerBase : IGlyphIndex {
    private IPageList[] segments;

    public abstract Boolean IsVertical { get; }

    public abstract IPageList GetGlyph(Int32 index);

    public abstract Tuple<Int32, IPageList> FindGlyph(Single position);

    public abstract Single GetScaledWidth(Single value);

    protected SegmentScorerBase(IPageList[] values) {
        SetSegments(values);
    }

    protected IPageList[] GetSegments() {
        return segments;
    }

    private void SetSegments(IPageList[] v) {
        segments = v;
    }

    public virtual Single GetWidth(Int32 n) {
        if (n == 0) {
            return 0f;
        }

        // Take tolerates fewer than n segments and sums whatever is present.
        if (n <= 3) {
            return GetSegments().Take(n).Select(pr => (Single)pr.Height()).Sum();
        }

        // For n above 3, k is (n-1)/2 when n is odd and n/2-1 when n is even. With i=k and
        // j=n-1-k, n=4 gives z0+2*z1+z2 and n=5 gives z0+2*z1+2*z2. This branch needs at least
        // three segments.
        var k = (n & 1) != 0 ? (n - 1) >> 1 : (n >> 1) - 1;
        var i = k;
        var j = n - 1 - i;
        var z = GetSegments().Select(pr => (Single)pr.Height()).ToList();

        return z[0] + j * z[1] + i * z[2];
    }
}
