/// <summary>
/// Finds an indexed filter for a node query at an index.
/// </summary>
internal interface INodeLocator
{
    IIndexedFilter FindNode(NodeQuery query, int index);
}
