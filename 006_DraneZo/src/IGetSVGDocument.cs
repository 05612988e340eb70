/// <summary>
/// Script-visible contract with one method, exposed under the DOM name getSVGDocument, that returns
/// an rdo.
/// </summary>
[Scriptable]
[DomName("GetSVGDocument")]
internal interface IGetSVGDocument
{
	[DomName("getSVGDocument")]
	rdo getSVGDocument();
}
