/// <summary>
/// DOMRect that extends the read-only rectangle with settable x, y, width and height as doubles.
/// </summary>
[global::DomInterface]
[global::JsName("DOMRect")]
internal interface IDomRect : IDomRectReadOnly
{
    [global::JsName("x")]
    double X { get; set; }

    [global::JsName("y")]
    double Y { get; set; }

    [global::JsName("width")]
    double Width { get; set; }

    [global::JsName("height")]
    double Height { get; set; }
}
