/// <summary>
/// Holds a replaceable IChecksumSource root, reports whether it is loaded, and yields WorkItem
/// parts, by IResourceStream2 or as a default, or a cpq part given a ContentItem.
/// </summary>
internal interface IDocumentSource
{
    IChecksumSource GetRoot();

    void SetRoot(IChecksumSource root);

    bool IsLoaded();

    WorkItem GetPart(IResourceStream2 stream);

    cpq GetPartWithContext(IResourceStream2 stream, ContentItem item);

    WorkItem GetDefaultPart();
}
