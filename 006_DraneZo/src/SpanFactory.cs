/// <summary>
/// Wraps two OpenTypeFont instances in a TableMerger returned as a SpanBase.
/// </summary>
internal static class SpanFactory {
    public static SpanBase CreateSpan(OpenTypeFont first, OpenTypeFont second) {
        TableMerger merger = new TableMerger(first, second);
        return merger;
    }
}
