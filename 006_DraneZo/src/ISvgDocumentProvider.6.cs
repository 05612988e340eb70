/// <summary>
/// Returns an ISvgDocument through GetSVGDocument, tagged getSVGDocument through ElementName.
/// </summary>
[ScriptObject]
[ElementName("GetSVGDocument")]
internal interface ISvgDocumentProvider
{
  [ElementName("getSVGDocument")]
  ISvgDocument GetSVGDocument();
}
