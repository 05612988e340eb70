/// <summary>
/// Script-facing contract with one getSVGDocument call that returns an ErrorNode.
/// </summary>
[Definition]
[ApiName("GetSVGDocument")]
internal interface IGetSVGDocument
{
	[ApiName("getSVGDocument")]
	ErrorNode GetSVGDocument();
}
