/// <summary>
/// Node contract with Clone returning the same interface, plus name, style, security, node
/// collection and owner getters.
/// </summary>
internal interface INodeContainer
{
	INodeContainer Clone();

	PageTree GetStyle();

	string GetName();

	ISecurityOptions GetSecurity();

	INamedNodeCollection GetNode();

	IPropertyBag GetOwner();
}
