/// <summary>
/// Finds objects and elements by id within a scope, and registers and returns style sheets.
/// </summary>
internal interface IReferenceResolver {
    nmo FindObject(string id, Node2 scope);
    HtmlElement FindElement(string id, Node2 scope);
    IReadyStyleSheet GetLink(HtmlElement element);
    void Register(ICssStyleSheet styleSheet, string href);
}
