/// <summary>
/// Contract for a block that exposes its content, open and close operations, and a setter for its
/// collapsed state.
/// </summary>
internal interface IBlockNode
{
    BlockContent GetContent();
    void Open();
    void Close();
    void SetCollapsed(bool p0);
}
