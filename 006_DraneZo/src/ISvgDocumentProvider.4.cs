/// <summary>
/// Exposes a single getSVGDocument script call that returns an SVG document.
/// </summary>
[ComVisibleWrapper]
[BindingName("GetSVGDocument")]
internal interface ISvgDocumentProvider
{
    [BindingName("getSVGDocument")]
    ISvgDocument GetSVGDocument();
}
