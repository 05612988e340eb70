/// <summary>
/// Declares an element contract with queries for parent, activity, layout, depth and index, plus
/// cloning, assignment and read-only checks, and the Xhtml and Html5 text modes.
/// </summary>
internal interface IActivatable : IDomElement, IObjectNode {
    IDomElement Parent();
    bool IsActive();
    void SetActive(bool active);
    LayoutKind Layout();
    int Depth();
    int Index();
    IDomElement Clone2();
    void Assign(IDomElement element);
    bool IsEmpty();
    bool IsReadOnly();
}
internal enum TextMode : int {
    Xhtml = 0,
    Html5 = 1,
}
