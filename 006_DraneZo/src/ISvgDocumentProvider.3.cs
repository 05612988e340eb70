/// <summary>
/// Exposes one call returning a dcj document, serialized under the name getSVGDocument.
/// </summary>
[SerialName("GetSVGDocument")]
[yov]
internal interface ISvgDocumentProvider
{
    [SerialName("getSVGDocument")]
    dcj GetSvgDocument();
}
