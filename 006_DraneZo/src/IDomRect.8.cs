/// <summary>
/// Describes a script-exposed rectangle whose x, y, width and height can be read and written.
/// </summary>
[Legacy]
[Binding("DOMRect")]
internal interface IDomRect : IDomRectReadOnly
{
    [Binding("x")]
    double X { get; set; }
    [Binding("y")]
    double Y { get; set; }
    [Binding("width")]
    double Width { get; set; }
    [Binding("height")]
    double Height { get; set; }
}
