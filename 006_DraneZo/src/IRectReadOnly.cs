/// <summary>
/// Scriptable DOMRectReadOnly view with read-only doubles for position, size and the four edges,
/// exposed as x, y, width, height, left, top, right and bottom.
/// </summary>
[Scriptable]
[ScriptName("DOMRectReadOnly")]
internal interface IRectReadOnly
{
    [ScriptName("x")]
    double X5 { get; }

    [ScriptName("y")]
    double Y5 { get; }

    [ScriptName("width")]
    double Width2 { get; }

    [ScriptName("height")]
    double Height2 { get; }

    [ScriptName("left")]
    double Left { get; }

    [ScriptName("top")]
    double Top { get; }

    [ScriptName("right")]
    double Right { get; }

    [ScriptName("bottom")]
    double Bottom { get; }
}
