/// <summary>
/// Script-visible host exposing getSVGDocument, which returns an ncq object.
/// </summary>
[DomAttribute]
[SvgElement("GetSVGDocument")]
internal interface ISvgDocumentHost {

[SvgElement("getSVGDocument")]
ncq GetSvgDocument();

}
