/// <summary>
/// COM-visible line and text drawing state: width, cap, join, miter limit, dash pattern, dash
/// offset, font and text alignment, each carrying a script name through JsName.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::Bindable]
[global::ComInterfaceKind(global::VersionLevel.Level1)]
internal interface ICanvasContext
{
    /// <summary>
    /// Line width and miter limit are doubles, while cap and join are free strings rather than
    /// enums.
    /// </summary>
    [global::JsName("lineWidth")]
    double LineWidth { get; set; }

    [global::JsName("lineCap")]
    string LineCap { get; set; }

    [global::JsName("lineJoin")]
    string LineJoin { get; set; }

    [global::JsName("miterLimit")]
    double MiterLimit { get; set; }

    /// <summary>
    /// Takes a nullable array, so callers may pass null; GetLineDash always declares a non-null
    /// double array.
    /// </summary>
    [global::JsName("setLineDash")]
    void SetLineDash(double[]? p0);

    [global::JsName("getLineDash")]
    double[] GetLineDash();

    [global::JsName("lineDashOffset")]
    double LineDashOffset { get; set; }

    [global::JsName("font")]
    string Font { get; set; }

    [global::JsName("textAlign")]
    string TextAlign { get; set; }

    [global::JsName("textBaseline")]
    string TextBaseline { get; set; }
}
