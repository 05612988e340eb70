/// <summary>
/// Box with settable width, height and visibility, whose bounds read back as LayoutBounds.
/// </summary>
internal interface ILayoutBox
{
    void SetWidth(double width);
    void SetHeight(double height);
    void SetVisible(bool visible);
    LayoutBounds GetBounds();
}
