/// <summary>
/// Gives access to a document's header, body, footer and metadata through one getter each.
/// </summary>
internal interface IDocumentParts
{
    //
    // Instance methods
    //
    DocumentHeader GetHeader();

    DocumentBody GetBody();

    DocumentFooter GetFooter();

    DocumentMetadata GetMetadata();
}
