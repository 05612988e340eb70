/// <summary>
/// Single-method contract for refreshing an object's state.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
