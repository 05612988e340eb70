/// <summary>
/// Adds a StyleData getter and setter to IDocumentMetadata2.
/// </summary>
internal interface IStyledMetadata : IDocumentMetadata2
{
    StyleData GetStyle();
    void SetStyle(StyleData style);
}
