/// <summary>
/// Single-method contract asking an object to refresh itself.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
