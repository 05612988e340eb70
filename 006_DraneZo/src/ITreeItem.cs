/// <summary>
/// Tree node with parent and child links that accepts an IRenderer5 renderer.
/// </summary>
internal interface ITreeItem
{
    ITreeItem GetParent();
    void SetParent(ITreeItem parent);
    ITreeItem GetFirstChild();
    void AddChild(ITreeItem child);
    void Accept(IRenderer5 renderer);
}
