/// <summary>
/// Document node that exposes RangeInfo and an IUnitLabel span.
/// </summary>
internal interface IRangeProvider3 : IDocumentNode
{
    RangeInfo GetRange();
    IUnitLabel GetSpan();
}
