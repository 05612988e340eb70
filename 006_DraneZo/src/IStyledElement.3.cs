/// <summary>
/// Document node with content, border, font, brush, width, range and child list. Style can be set,
/// while the default style is read-only. Visible and hidden are separate settable flags, whereas
/// locked and read-only can only be queried.
/// </summary>
internal interface IStyledElement : IDocumentNode
{
    IPdfAnnotation GetContent();
    IMutableNode GetStyle();
    void SetStyle(IMutableNode style);
    INodeList GetChildren();
    IMutableDictionary GetRange();
    double GetWidth();
    IStorageTable GetBorder();
    IPairedNodeCursor GetFont();
    IMeasuredText GetBrush();
    IMutableNode GetDefaultStyle();
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsLocked();
    bool IsReadOnly();
    bool IsHidden();
    void SetHidden(bool hidden);
}
