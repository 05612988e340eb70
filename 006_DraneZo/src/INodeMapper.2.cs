/// <summary>
/// Maps a ChildNode to a NodeResult through two separate methods.
/// </summary>
internal interface INodeMapper
{
    NodeResult MapNode2(ChildNode node);
    NodeResult MapNode(ChildNode node);
}
