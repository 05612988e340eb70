/// <summary>
/// A single Refresh call that takes no arguments and returns nothing.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
