/// <summary>
/// Creates a resolver result from a node taken either as a source or as a target.
/// </summary>
interface IResolverFactory {
  ResolverResult CreateFromSource(NodeRef node);
  ResolverResult CreateFromTarget(NodeRef node);
}
