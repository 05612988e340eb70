/// <summary>
/// Script dispatch that exposes getSVGDocument, which returns a cja.
/// </summary>
[Dispatch]
[BindingName("GetSVGDocument")]
internal interface ISvgDocumentHost {
  [BindingName("getSVGDocument")]
  cja GetSvgDocument();
}
