/// <summary>
/// Reports a layout box's frame, padding and content boxes, borders, margin, padding and zoom.
/// </summary>
internal interface ILayoutBox
{
    DecorationFlags GetFrame();

    IPaint GetPaddingBox();

    IPaint GetContentBox();

    Quantity2 GetBorders();

    FillRule3 GetMargin();

    FillRule3 GetPadding();

    float GetZoom();
}
