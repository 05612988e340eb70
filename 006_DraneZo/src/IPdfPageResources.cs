/// <summary>
/// Extends IFormattingOptions with a resource map, a root page, first, last and current
/// ArrayOperand references, a settable content stream and annotations, and metadata.
/// </summary>
internal interface IPdfPageResources : IFormattingOptions, IContentElement, IPdfObject, INodeInfo
{
    IDocumentNode2 GetResourceMap();
    INumericValue2 GetRootPage();
    ArrayOperand GetFirstReference();
    ArrayOperand GetLastReference();
    ArrayOperand GetCurrentReference();
    ouu GetContentStream();
    void SetContentStream(ouu contentStream);
    grp GetAnnotations();
    void SetAnnotations(grp annotations);
    hvi GetMetadata();
}
