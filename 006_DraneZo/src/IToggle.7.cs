/// <summary>
/// INode3 node with an enabled state that can be read and set.
/// </summary>
internal interface IToggle :
    INode3
{
    bool IsEnabled();
    void SetEnabled(bool p0);
}
