/// <summary>
/// Supplies ListAggregator with a fresh SvgPathSegList to collect segments into, then pairs the
/// filled list with its transform in a new Pipeline.
/// </summary>
internal sealed class NodeBuilder3 : ListAggregator<Pipeline, SvgPathSegList, PathSeg> {
    protected override SvgPathSegList CreateAccumulator() {
        return new SvgPathSegList();
    }
    protected override Pipeline Combine(SvgPathSegList segments, System.Func<SvgPathSegList, SvgPathSegList> transform) {
        return new Pipeline(segments, transform);
    }
}
