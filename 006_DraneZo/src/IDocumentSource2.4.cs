/// <summary>
/// Source of a djq document together with its qqa metadata.
/// </summary>
internal interface IDocumentSource2
{
    djq GetDocument();
    qqa GetMetadata();
}
