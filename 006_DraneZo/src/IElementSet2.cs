/// <summary>
/// Ordered set of IItemIdentity entries with enabled and visible flags, a PdfObjectKind setting,
/// and access to the first, last or positional entry. Clone and Assign copy whole sets.
/// </summary>
internal interface IElementSet2
{
    int GetCount();
    bool IsEnabled();
    void SetEnabled(bool p0);
    bool IsVisible();
    void SetVisible(bool p0);
    PdfObjectKind GetSettings();
    void SetSettings(PdfObjectKind p0);
    void Add(IItemIdentity p0);
    IItemIdentity GetFirst();
    IItemIdentity GetLast();
    IItemIdentity GetAt(int p0);
    void Clear();
    IElementSet2 Clone();
    void Assign(IElementSet2 p0);
}
