/// <summary>Represents a standard rectangle, which does not allow changes to its properties.</summary>
[Scriptable]
[Tag("DOMRectReadOnly")]
internal interface IRectangleReadOnly
{
    /// <summary>
    /// Every member is get-only, so script code can read this rectangle but never change it.
    /// </summary>
    [Tag("x")]
    double X3 { get; }

    [Tag("y")]
    double Y3 { get; }

    [Tag("width")]
    double Width4 { get; }

    [Tag("height")]
    double Height5 { get; }

    [Tag("left")]
    double Left3 { get; }

    [Tag("top")]
    double Top3 { get; }

    [Tag("right")]
    double Right3 { get; }

    [Tag("bottom")]
    double Bottom3 { get; }
}
