/*
 * Declares the line and text drawing state of a canvas 2D context, exposed to COM and script under
 * the DOM names of the HTML canvas API, such as lineWidth, lineCap, font and textBaseline.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.Canvas)]
internal interface ICanvasContext
{
    [DomName("lineWidth")]
    double LineWidth { get; set; }

    [DomName("lineCap")]
    string LineCap { get; set; }

    [DomName("lineJoin")]
    string LineJoin { get; set; }

    [DomName("miterLimit")]
    double MiterLimit { get; set; }

    /// <summary>
    /// The dash pattern is set and read through a pair of methods rather than a property, matching
    /// the canvas API, so the whole array is passed in and returned at once.
    /// </summary>
    [DomName("setLineDash")]
    void SetLineDash(double[] segments);

    [DomName("getLineDash")]
    double[] GetLineDash();

    [DomName("lineDashOffset")]
    double LineDashOffset { get; set; }

    [DomName("font")]
    string Font { get; set; }

    [DomName("textAlign")]
    string TextAlign { get; set; }

    [DomName("textBaseline")]
    string TextBaseline { get; set; }
}
