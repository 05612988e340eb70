/// <summary>
/// Combines four contracts and adds access to a data-dictionary document and a node-container page.
/// </summary>
internal interface IDocumentContext : IPdfOperatorItem, aafi, IPageResources, INodeGroup
{
	IDataDictionary GetDocument();

	INodeContainer GetPage();
}
