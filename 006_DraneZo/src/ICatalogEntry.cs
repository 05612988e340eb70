/// <summary>
/// An entry that exposes a title and tests itself against a document state.
/// </summary>
internal interface ICatalogEntry
{
    string GetTitle();
    bool Matches(IDocumentState2 state);
}
