/*
 * COM-visible host with one read-only IDocumentWindow property, Document, which SvgElement maps to
 * the name "document".
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dom]
[ElementKind(ApiLevel.Full)]
internal interface IDocumentHost3
{
	[SvgElement("document")]
	IDocumentWindow Document
	{
		get;
	}
}
