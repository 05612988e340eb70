/// <summary>
/// Contract with a single method, for objects that can be refreshed on demand.
/// </summary>
internal interface IRefreshable2
{
    void Refresh();
}
