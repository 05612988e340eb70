/// <summary>
/// Declares attaching to a document view and binding a view to an aft target.
/// </summary>
internal interface IProxyHandler
{
    void Attach(IDocumentView view);
    void Bind(IDocumentView view, aft target);
}
