/// <summary>
/// Connects, links and attaches NodeRef nodes, with a namespace scope and a replace flag for
/// linking.
/// </summary>
internal interface IConnector
{
    void Connect(NodeRef source, NodeRef target);
    void Disconnect(NodeRef node);
    void Link(NodeRef source, NodeRef target, NamespaceScope scope, bool replace);
    void Attach(NodeRef node, NamespaceScope scope);
    void Detach(NodeRef node);
}
