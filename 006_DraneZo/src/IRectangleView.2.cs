/// <summary>
/// Script-visible DOMRectReadOnly: x, y, width and height plus left, top, right and bottom edges,
/// all doubles and all read-only.
/// </summary>
[Scriptable]
[SvgElement("DOMRectReadOnly")]
internal interface IRectangleView
{
    [SvgElement("x")]
    double X { get; }
    [SvgElement("y")]
    double Y { get; }
    [SvgElement("width")]
    double Width { get; }
    [SvgElement("height")]
    double Height { get; }
    [SvgElement("left")]
    double Left { get; }
    [SvgElement("top")]
    double Top { get; }
    [SvgElement("right")]
    double Right { get; }
    [SvgElement("bottom")]
    double Bottom { get; }
}
