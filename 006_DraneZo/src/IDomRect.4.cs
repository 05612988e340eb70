/// <summary>
/// A DOMRect binding with read-write x, y, width and height doubles, each exposed to script under
/// its lowercase name.
/// </summary>
[DomBinding]
[CssName("DOMRect")]
internal interface IDomRect : IRectangleView
{
    [CssName("x")]
    double X { get; set; }

    [CssName("y")]
    double Y { get; set; }

    [CssName("width")]
    double Width { get; set; }

    [CssName("height")]
    double Height { get; set; }
}
