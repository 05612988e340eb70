/// <summary>
/// Declares a single Refresh operation for objects that recompute their state.
/// </summary>
internal interface IRefreshable7
{
    void Refresh();
}
