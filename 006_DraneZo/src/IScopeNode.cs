/// <summary>
/// Node in a scope tree, linking to parent and child scopes, bindings and variables.
/// </summary>
internal interface IScopeNode {
  PdfObject GetScope();
  IScopeNode GetParentScope();
  IStyledNode GetBinding();
  IResourceManager GetVariables();
  System.Collections.Generic.List<IScopeNode> GetChildScopes();
  IStyledNode GetHomeBinding();
}
