/// <summary>
/// Opens the document at a path and returns it as a bie object.
/// </summary>
internal interface IDocumentOpener
{
    bie Open(string path);
}
