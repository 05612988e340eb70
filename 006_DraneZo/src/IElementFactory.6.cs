/// <summary>
/// Creates page-source elements from a query context, kind code and name, and exposes the document
/// formatter, namespaces and writer host.
/// </summary>
internal interface IElementFactory
{
    IPageSource2 CreateElement(IQueryContext context, ushort kind, string name);

    IDocumentFormatter GetDocument();

    IRequest GetNamespaces();

    IStreamWriterHost GetWriterHost();
}
