/*
 * Scriptable contract exposing an SvgDocument under the DOM name getSVGDocument.
 */
#pragma warning disable 1591
[Scriptable]
[DomName("GetSVGDocument")]
internal interface ISvgDocumentHost
{
	[DomName("getSVGDocument")]
	SvgDocument GetSvgDocument();
}
