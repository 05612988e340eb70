/// <summary>
/// Script-visible DOMRect that adds settable x, y, width and height to the read-only rectangle
/// contract.
/// </summary>
[Element]
[BindingName("DOMRect")]
internal interface IDomRect : IRectReadOnly
{
    [BindingName("x")]
    double X { get; set; }

    [BindingName("y")]
    double Y { get; set; }

    [BindingName("width")]
    double Width { get; set; }

    [BindingName("height")]
    double Height { get; set; }
}
