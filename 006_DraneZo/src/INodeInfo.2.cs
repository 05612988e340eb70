/// <summary>
/// Gives node context: parent info, namespace, local name, document, symbols and base URI.
/// </summary>
internal interface INodeInfo
{
	INodeInfo GetParentInfo();

	IContentStreamBuffer GetNamespace();

	string GetLocalName();

	IEncryptionHandler GetDocument();

	ISymbolMap GetSymbols();

	IDictionaryProperties GetBaseUri();
}
