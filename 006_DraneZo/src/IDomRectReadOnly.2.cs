/// <summary>
/// Read-only rectangle exposed to script as DOMRectReadOnly, with JsName mapping each C# property
/// to its lowercase script name.
/// </summary>
[DomInterface]
[JsName("DOMRectReadOnly")]
internal interface IDomRectReadOnly
{
    [JsName("x")]
    double X { get; }
    [JsName("y")]
    double Y { get; }
    [JsName("width")]
    double Width { get; }
    [JsName("height")]
    double Height { get; }
    [JsName("left")]
    double Left { get; }
    [JsName("top")]
    double Top { get; }
    [JsName("right")]
    double Right { get; }
    [JsName("bottom")]
    double Bottom { get; }

}
