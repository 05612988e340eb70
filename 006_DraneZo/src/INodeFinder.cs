/// <summary>
/// Looks up related objects for a CodeEntry, returning success and writing the match through a ref
/// parameter.
/// </summary>
internal interface INodeFinder {
    bool FindNode(CodeEntry element, ref IColorSource2 result);
    bool FindRelatedNode(CodeEntry element, ref sjq result);
}
