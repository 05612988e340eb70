/// <summary>
/// Exposes getSVGDocument to script under that DOM name, returning an mcl.
/// </summary>
[Css, DomName("GetSVGDocument")]
internal interface ISvgDocumentProvider
{
    [DomName("getSVGDocument")]
    mcl GetSvgDocument();
}
