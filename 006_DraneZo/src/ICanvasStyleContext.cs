/*
 * Binds canvas 2D line and text styling for scripts, with each member mapped to its DOM name. Line
 * width, cap, join, miter limit, dash pattern and offset sit beside font, text alignment and
 * baseline.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding((DomVersion)1)]
internal interface ICanvasStyleContext
{
    [CssName("lineWidth")]
    double LineWidth { get; set; }

    [CssName("lineCap")]
    string LineCap { get; set; }

    [CssName("lineJoin")]
    string LineJoin { get; set; }

    [CssName("miterLimit")]
    double MiterLimit { get; set; }

    /// <summary>
    /// The dash pattern is an array of segment lengths, and GetLineDash returns the current
    /// pattern.
    /// </summary>
    [CssName("setLineDash")]
    void SetLineDash(double[] segments);

    [CssName("getLineDash")]
    double[] GetLineDash();

    [CssName("lineDashOffset")]
    double LineDashOffset { get; set; }

    [CssName("font")]
    string Font { get; set; }

    [CssName("textAlign")]
    string TextAlign { get; set; }

    [CssName("textBaseline")]
    string TextBaseline { get; set; }
}
