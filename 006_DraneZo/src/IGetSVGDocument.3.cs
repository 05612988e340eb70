/// <summary>
/// Exposes getSVGDocument under its DOM name; the method returns the SvgDocument.
/// </summary>
[Dom]
[CssName("GetSVGDocument")]
internal interface IGetSVGDocument
{
	[CssName("getSVGDocument")]
	SvgDocument GetSVGDocument();
}
