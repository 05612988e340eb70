/// <summary>
/// Exposes the canvas line and text drawing-style properties and line-dash methods to COM. Each
/// member carries an odl attribute with its camel-case script name, such as lineWidth or
/// setLineDash.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt(kar.Window)]
internal interface ICanvasDrawingStyles
{
    [odl("lineWidth")]
    double LineWidth { get; set; }

    [odl("lineCap")]
    string LineCap { get; set; }

    [odl("lineJoin")]
    string LineJoin { get; set; }

    [odl("miterLimit")]
    double MiterLimit { get; set; }

    /// <summary>
    /// The dash pattern goes in as an array of segment lengths and is read back through
    /// GetLineDash.
    /// </summary>
    [odl("setLineDash")]
    void SetLineDash(double[] segments);

    [odl("getLineDash")]
    double[] GetLineDash();

    [odl("lineDashOffset")]
    double LineDashOffset { get; set; }

    [odl("font")]
    string Font { get; set; }

    [odl("textAlign")]
    string TextAlign { get; set; }

    [odl("textBaseline")]
    string TextBaseline { get; set; }
}
