/// <summary>
/// COM-visible DOM interface that exposes canvas line and text settings under their lowercase
/// script names: line width, cap, join, miter limit, dash offset, font, text alignment and
/// baseline. The dash pattern is not a property; it is written and read as a double array through
/// separate set and get methods.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.Members)]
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
    [DomName("setLineDash")]
    void SetLineDash (double[] arg0);
    [DomName("getLineDash")]
    double[] GetLineDash ();
    [DomName("lineDashOffset")]
    double LineDashOffset { get; set; }
    [DomName("font")]
    string Font { get; set; }
    [DomName("textAlign")]
    string TextAlign { get; set; }
    [DomName("textBaseline")]
    string TextBaseline { get; set; }
}
