/// <summary>
/// Document node scope that exposes its parent scope and its variables.
/// </summary>
internal interface IScope2 : IDocumentNode {
  haf GetParentScope();
  IDualValue GetVariables();
}
