/// <summary>
/// Read-only view of a node's name, namespace and value, plus its INamedCollection.
/// </summary>
internal interface IXmlNodeInfo
{
	string GetName();

	string GetNamespace();

	string GetValue();

	INamedCollection GetNode();
}
