/// <summary>
/// Script-visible read-only rectangle under the name DOMRectReadOnly, exposing x, y, width and
/// height plus left, top, right and bottom edges. All eight values are doubles with getters only.
/// </summary>
[AccessHint]
[ScriptName("DOMRectReadOnly")]
internal interface IDomRectReadOnly
{
    [ScriptName("x")]
    double X5
    {
        get;
    }
    [ScriptName("y")]
    double Y5
    {
        get;
    }
    [ScriptName("width")]
    double Width2
    {
        get;
    }
    [ScriptName("height")]
    double Height2
    {
        get;
    }
    [ScriptName("left")]
    double Left
    {
        get;
    }
    [ScriptName("top")]
    double Top
    {
        get;
    }
    [ScriptName("right")]
    double Right
    {
        get;
    }
    [ScriptName("bottom")]
    double Bottom
    {
        get;
    }
}
