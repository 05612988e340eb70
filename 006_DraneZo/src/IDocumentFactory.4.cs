/// <summary>
/// Creates content-tree elements from a read context, a kind and a name, and exposes related
/// document parts.
/// </summary>
internal interface IDocumentFactory
{
    IContentTree CreateElement(IReadContext context, ushort kind, string name);
    IXmlSerializer GetDocumentType();
    IDocumentInput GetImplementation();
    ITextStreamHolder GetRange();
}
