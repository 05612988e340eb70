/// <summary>
/// Context in a parent chain that exposes its name, content builder scope, security options,
/// variables and resources; Parent lets callers walk up the chain.
/// </summary>
interface IDocumentContext {
  IDocumentContext Parent();
  IContentBuilder Scope();
  string Name();
  ISecurityOptions Settings();
  INameValueMap Variables();
  IPropertyContainer Resources();
}
