/// <summary>
/// State contract for a visual element. It covers the layout, a settable parent, a position list, a
/// size map, the scale, the owner, style info, the root state and a child. It also carries visible,
/// hidden, locked and selected flags, of which only visible and hidden have setters.
/// </summary>
internal interface IDocumentState2 : PdfContext
{
    IContainerNode GetLayout();
    IVisualElement GetParent();
    void SetParent(IVisualElement parent);
    INodeList2 GetPosition();
    IPropertyMap GetSize();
    double GetScale();
    ILineTable GetOwner();
    IStyleHolder GetStyleInfo();
    IWeightedLabel GetRootState();
    IVisualElement GetChild();
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsLocked();
    bool IsSelected();
    bool IsHidden();
    void SetHidden(bool hidden);
}
