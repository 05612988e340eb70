/// <summary>
/// Contract whose getSVGDocument member returns an SvgDocument.
/// </summary>
[ObsoleteMarker]
[DomName("GetSVGDocument")]
internal interface ISvgDocumentHost
{
    [DomName("getSVGDocument")]
    SvgDocument GetSVGDocument();
}
