/// <summary>
/// Node combining operator, page, annotation and collection contracts, with a node value and a
/// parent lookup.
/// </summary>
internal interface IDomNode2 : IOperatorSource, IPdfPageContext, IPageAnnotations, INodeCollection2
{
	BorderStyle2 GetNodeValue();

	IParagraphState GetParentNode();
}
