/// <summary>
/// Get/set holder for a single NodeValue.
/// </summary>
internal interface INodeHolder
{
    void SetNode(NodeValue node);

    NodeValue GetNode();
}
