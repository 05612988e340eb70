/// <summary>
/// Tree node with a visited flag and a settable parent link.
/// </summary>
interface INode
{
    void SetVisited(bool visited);
    bool IsVisited();
    INode GetParent();
    void SetParent(INode parent);
}
