/// <summary>
/// Resolves a document by its string name to a noe value.
/// </summary>
internal interface IDocumentResolver
{
    noe ResolveDocument(string name);
}
