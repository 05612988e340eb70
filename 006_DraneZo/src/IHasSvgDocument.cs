/// <summary>
/// Returns an SvgDocument through a method tagged getSVGDocument for browser API exposure.
/// </summary>
[BrowserApiAttribute]
[TagAttribute("GetSVGDocument")]
internal interface IHasSvgDocument {
    [TagAttribute("getSVGDocument")]
    SvgDocument GetSvgDocument();
}
