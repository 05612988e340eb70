/// <summary>
/// Exposes getSVGDocument to script, which returns a qwf value.
/// </summary>
[xch]
[JsName("GetSVGDocument")]
internal interface ISvgDocumentProvider
{
	[JsName("getSVGDocument")]
	qwf GetSvgDocument();
}
