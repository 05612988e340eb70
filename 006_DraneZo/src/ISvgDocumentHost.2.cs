/// <summary>
/// Returns an absf through the DOM-exposed getSVGDocument method.
/// </summary>
[DomMethod]
[DomName("GetSVGDocument")]
internal interface ISvgDocumentHost {
    [DomName("getSVGDocument")]
    absf GetSvgDocument();
}
