/// <summary>
/// Exposes getSVGDocument to script, returning an SVG document object.
/// </summary>
[ptc]
[odl("GetSVGDocument")]
internal interface ISvgDocumentProvider
{
    [odl("getSVGDocument")]
    vpz GetSVGDocument();
}
