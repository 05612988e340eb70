/// <summary>
/// Node contract that combines three interfaces and adds getters for node kind, name and value.
/// </summary>
internal interface IDomNode : IActivatable, IDomElement, IObjectNode
{
	NodeKind GetNodeType();
	INamedItem GetNodeName();
	IItemList3 GetNodeValue();
}
