/// <summary>
/// Exposes a content item's contents, annotations and resources.
/// </summary>
internal interface IPdfContentItem : IListNode, IPdfObject, IKeyedSource
{
    IDocumentModel2 GetContents();

    IContainer2 GetAnnotations();

    zqk GetResourcesOf();
}
