/// <summary>
/// View element contract with container, parent and owner links, item and bounds collections, zoom,
/// pages, viewport and scroll. It also has visible, enabled, focused and selected flags, of which
/// only visible and selected are settable.
/// </summary>
interface IViewElement : IExtendedNode
{
    IElementContainer2 Container();
    IOutlineNode Parent();
    void Parent(IOutlineNode p0);
    IDomList Items();
    IDomCollection Bounds();
    double Zoom();
    IPageCollection Pages();
    IGraphicState2 Viewport();
    IUnitValue Scroll();
    IOutlineNode Owner();
    bool IsVisible();
    void IsVisible(bool p0);
    bool IsEnabled();
    bool IsFocused();
    bool IsSelected();
    void IsSelected(bool p0);
}
