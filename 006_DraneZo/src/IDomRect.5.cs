/// <summary>
/// Mutable DOMRect for scripts that extends the read-only rectangle with settable x, y, width and
/// height, all doubles.
/// </summary>
[Exposed]
[BindingName("DOMRect")]
internal interface IDomRect : IDomRectReadOnly
{
    [BindingName("x")]
    double X
    {
        get;
        set;
    }

    [BindingName("y")]
    double Y
    {
        get;
        set;
    }

    [BindingName("width")]
    double Width
    {
        get;
        set;
    }

    [BindingName("height")]
    double Height
    {
        get;
        set;
    }
}
