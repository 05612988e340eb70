/// <summary>
/// Contract with a single Refresh operation.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
