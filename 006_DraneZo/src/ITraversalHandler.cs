/// <summary>
/// Traversal callbacks that try to visit or update metadata per node or value, then finish.
/// </summary>
internal interface ITraversalHandler
{
  bool TryVisitNode(IMetadataKey key, bla node, out IMetadata metadata);
  bool TryUpdate(IMetadataKey key, bla node, ref IMetadata metadata);
  bool TryVisit(IMetadataKey key, object value, out IMetadata metadata);
  bool Finish(IMetadata metadata);
}
