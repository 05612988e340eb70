/// <summary>
/// Document element that reports a start node, an end node and a numeric range value.
/// </summary>
internal interface IDocumentElement : IDictionaryNode, IDictionaryItem, ISceneNode {
	IDocumentNode GetStart();
	IDocumentNode GetEnd();
	INumericValue GetRange();
}
