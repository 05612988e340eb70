/*
 * Script-visible line and text state of a 2D canvas context. A Tag attribute maps each member to
 * its script name, such as lineWidth or textAlign.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Script)]
internal interface ICanvasContext2D
{
    [Tag("lineWidth")]
    double LineWidth2 { get; set; }

    [Tag("lineCap")]
    string LineCap2 { get; set; }

    [Tag("lineJoin")]
    string LineJoin2 { get; set; }

    [Tag("miterLimit")]
    double MiterLimit2 { get; set; }

    /// <summary>
    /// SetLineDash and GetLineDash both carry the dash pattern as an array of doubles.
    /// </summary>
    [Tag("setLineDash")]
    void SetLineDash(double[] segments);

    [Tag("getLineDash")]
    double[] GetLineDash();

    [Tag("lineDashOffset")]
    double LineDashOffset2 { get; set; }

    [Tag("font")]
    string Font3 { get; set; }

    [Tag("textAlign")]
    string TextAlign3 { get; set; }

    [Tag("textBaseline")]
    string TextBaseline2 { get; set; }
}
