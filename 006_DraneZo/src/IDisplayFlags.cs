/// <summary>
/// A display node with a hidden flag, a query for that flag, and a Refresh call.
/// </summary>
internal interface IDisplayFlags : IDisplayNode
{
    void SetHidden(bool hidden);
    bool IsHidden();

    void Refresh();
}
