/// <summary>
/// Resolves a node from children and image data. Three overloads also take an OperatorVisitor and
/// return tuh, one of them starting from an aalx root. ClearResolvedNodes discards earlier results.
/// </summary>
internal interface INodeResolver {
    IChildCollection ResolveNode(IChildCollection children, IImageData data);
    tuh ResolveNodeInScope(IChildCollection children, IImageData data, OperatorVisitor visitor);
    tuh ResolveNodeWithRoot(aalx root, IChildCollection children, IImageData data, OperatorVisitor visitor);
    tuh ResolveNodeOrDefault(IChildCollection children, IImageData data, OperatorVisitor visitor);
    void ClearResolvedNodes();
}
