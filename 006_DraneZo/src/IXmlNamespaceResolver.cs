/// <summary>
/// Resolves a namespace prefix within a scope.
/// </summary>
internal interface IXmlNamespaceResolver
{
	IAsyncRenderer Resolve(string prefix, NamespaceScope scope);
}
