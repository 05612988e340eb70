/// <summary>
/// Supplies a dsf document on request through a single getter.
/// </summary>
internal interface IDocumentProvider {
    dsf GetDocument();
}
