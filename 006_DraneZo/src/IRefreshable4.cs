/// <summary>
/// Refreshes its implementer through a single Refresh call that takes no arguments.
/// </summary>
internal interface IRefreshable4
{
    void Refresh();
}
