/// <summary>
/// Toggle node with an enabled flag, a Clone returning an IToggleNode, and Link to another node.
/// </summary>
internal interface IToggleNode
{
    void SetEnabled(bool enabled);

    bool IsEnabled();

    IToggleNode Clone();

    void Link(IToggleNode node);
}
