/*
 * Line, dash and text state of a 2D drawing context, exposed to script. DomName maps each member
 * to its canvas property or method name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Version1)]
internal interface ICanvasContext2D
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
    /// The dash pattern is written and read as a whole array through this method pair, separately
    /// from the lineDashOffset property below.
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
