/// <summary>
/// Script-facing DOMRect contract over IBox, with readable and writable double x, y, width and
/// height.
/// </summary>
[global::DomAttribute]
[global::ApiNameAttribute("DOMRect")]
internal interface IRect : global::IBox
{
    [global::ApiNameAttribute("x")]
    global::System.Double X { get; set; }
    [global::ApiNameAttribute("y")]
    global::System.Double Y { get; set; }
    [global::ApiNameAttribute("width")]
    global::System.Double Width { get; set; }
    [global::ApiNameAttribute("height")]
    global::System.Double Height { get; set; }

}
