/// <summary>
/// Read-only rectangle with getters tagged by the DomName strings x, y, width, height, left, top,
/// right and bottom; the first four C# names end in 2, unlike their DOM names.
/// </summary>
[DomObject]
[DomName("DOMRectReadOnly")]
internal interface DOMRectReadOnly
{
    [DomName("x")]
    double X2
    {
        get;
    }

    [DomName("y")]
    double Y2
    {
        get;
    }

    [DomName("width")]
    double Width2
    {
        get;
    }

    [DomName("height")]
    double Height2
    {
        get;
    }

    [DomName("left")]
    double Left
    {
        get;
    }

    [DomName("top")]
    double Top
    {
        get;
    }

    [DomName("right")]
    double Right
    {
        get;
    }

    [DomName("bottom")]
    double Bottom
    {
        get;
    }

}
