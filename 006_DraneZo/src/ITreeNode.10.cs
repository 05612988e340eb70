/// <summary>
/// Extends bgx with parent, first-child and append-child navigation plus a collapsed flag.
/// </summary>
internal interface ITreeNode : bgx
{
    ITreeNode GetParent();
    ITreeNode GetFirstChild();
    void AppendChild(ITreeNode p0);
    bool IsCollapsed();
    void SetCollapsed(bool p0);
}
