/// <summary>
/// Creates named child nodes with values and attaches them by kind.
/// </summary>
internal interface INodeFactory
{
    ChildNode CreateNode(string name, string value);

    NodeResult Attach(NodeKind3 kind, ChildNode node);
}
