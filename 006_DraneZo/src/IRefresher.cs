/// <summary>
/// Refreshes the implementer's state on request.
/// </summary>
internal interface IRefresher
{
    void Refresh();
}
