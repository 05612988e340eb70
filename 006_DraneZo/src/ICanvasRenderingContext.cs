/// <summary>
/// Exposes the line style, dash and text settings of a COM-visible canvas context. Each member
/// carries a SerialName that gives it a camelCase script name. Dashes are read and written as
/// double arrays through paired methods, with a separate offset property. Cap, join, font,
/// alignment and baseline are plain strings.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[yov]
[Provider(ProviderKind.Instance)]
internal interface ICanvasRenderingContext {
    [SerialName("lineWidth")]
    double LineWidth { get; set; }
    [SerialName("lineCap")]
    string LineCap { get; set; }
    [SerialName("lineJoin")]
    string LineJoin { get; set; }
    [SerialName("miterLimit")]
    double MiterLimit { get; set; }
    [SerialName("setLineDash")]
    void SetLineDash(double[] segments);
    [SerialName("getLineDash")]
    double[] GetLineDash();
    [SerialName("lineDashOffset")]
    double LineDashOffset { get; set; }
    [SerialName("font")]
    string Font { get; set; }
    [SerialName("textAlign")]
    string TextAlign { get; set; }
    [SerialName("textBaseline")]
    string TextBaseline { get; set; }
}
