/*
 * Returns the SVG document through the member named getSVGDocument by DomName.
 */
#pragma warning disable 1591

[DomName("GetSVGDocument")]
[DomObject]
internal interface ISvgDocumentProvider
{
    [DomName("getSVGDocument")]
    SvgDocument GetSvgDocument();
}
