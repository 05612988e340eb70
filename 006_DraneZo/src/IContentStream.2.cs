/// <summary>
/// Named stream with filters and resources. It can be written to an xmw or an IByteWriter, appended
/// to a StringBuilder, cloned, and read for an operator by index.
/// </summary>
internal interface IContentStream
{
    string GetName();
    void Write(xmw writer);
    void SetFilters(PdfOperand[] filters);
    void WriteTo(IByteWriter writer);
    DraneZo.Operator GetOperator(int index);
    IContentStream Clone();
    IDocumentNode GetResources();
    void SetResources(IDocumentNode resources);
    void AppendTo(System.Text.StringBuilder builder);
}
