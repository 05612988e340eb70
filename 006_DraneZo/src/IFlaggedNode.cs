/// <summary>
/// A node with a boolean flag that can clone itself and attach another node.
/// </summary>
internal interface IFlaggedNode {
    void SetFlag(bool value);
    bool GetFlag();
    IFlaggedNode Clone();
    void Attach(IFlaggedNode node);
}
