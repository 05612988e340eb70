/// <summary>
/// Disposable content writer exposing spans, scale and base metric, each with a proxy counterpart,
/// plus proxy ordinal, index, ranges and an enabled flag.
/// </summary>
internal interface ITableData : IContentWriter, IPropertySet, System.IDisposable {
    int ProxyOrdinal();
    int ProxyIndex();
    StyledRun[] Spans();
    StyledRun[] ProxySpans();
    float Scale();
    float ProxyScale();
    ElementLayout2[] ProxyRanges();
    ContextHolder12 BaseMetric();
    ContextHolder12 ProxyBaseMetric();
    bool ProxyEnabled();
}
