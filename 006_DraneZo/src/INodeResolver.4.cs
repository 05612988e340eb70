/// <summary>
/// Resolves a Config to a node or to its parent node.
/// </summary>
internal interface INodeResolver
{
  ResolvedNode ResolveNode(Config p0);

  ResolvedNode ResolveParent(Config p0);
}
