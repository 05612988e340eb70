/// <summary>
/// Graphic state for a styled element with style, layout, offset, visibility, alignment and a
/// parent of the same kind.
/// </summary>
internal interface IStyledElement : IGraphicState
{
    moz GetStyle();
    void SetStyle(moz style);
    aazh GetLayout();
    kfp GetOffset();
    void SetOffset(kfp offset);
    bool IsVisible();
    void SetVisible(bool visible);
    brw GetAlignment();
    void SetAlignment(brw alignment);
    IStyledElement GetParent();
}
