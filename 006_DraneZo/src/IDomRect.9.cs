/// <summary>
/// Adds x, y, width and height as settable doubles, each under its DOM name, to the read-only
/// rectangle contract.
/// </summary>
[Export]
[DomName("DOMRect")]
internal interface IDomRect : IDomRectReadOnly
{
    [DomName("x")]
    double X { get; set; }

    [DomName("y")]
    double Y { get; set; }

    [DomName("width")]
    double Width { get; set; }

    [DomName("height")]
    double Height { get; set; }
}
