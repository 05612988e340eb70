/// <summary>
/// Measures aawk text, either whole or with a length argument, using the document styles that were
/// set.
/// </summary>
internal interface IPathBuilder
{
    void SetStyles(IDocumentStyles styles);

    ITextMetrics2 Measure(aawk text);

    ITextMetrics2 Measure(aawk text, int length);
}
