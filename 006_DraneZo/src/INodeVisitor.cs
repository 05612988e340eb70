/// <summary>
/// Visitor that receives a node through a single Visit callback.
/// </summary>
internal interface INodeVisitor {
    void Visit(INode2 node);
}
