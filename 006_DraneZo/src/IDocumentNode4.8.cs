/// <summary>
/// Document node with border styles whose layout, style, visibility and position can be read and
/// replaced. It can also duplicate itself.
/// </summary>
internal interface IDocumentNode4 : IBorderStyles {
    pml GetLayout();
    void SetLayout(pml layout);
    Dimensions GetDimensions();
    liv GetStyle();
    void SetStyle(liv style);
    bool IsVisible();
    void SetVisible(bool visible);
    cix GetPosition();
    void SetPosition(cix position);
    IDocumentNode4 Duplicate();
}
