/// <summary>
/// Named test that reports whether a given document node matches it.
/// </summary>
internal interface ICheckable {
    string GetName();
    bool IsMatch(IDocumentNode4 node);
}
